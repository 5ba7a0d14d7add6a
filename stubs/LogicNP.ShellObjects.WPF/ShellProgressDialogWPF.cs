// Stand-in for the vendor's progress dialog component (the real assembly can't be had): a WPF
// window on a UI thread of its own, so that it stays painted and cancelable while its caller's
// thread is busy. The animation is not played: its name is shown where the shell would play it.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace LogicNP.ShellObjects
{
    public enum ProgressDialogAnimation
    {
        FLYING_PAPER,
        FLYING_PAPER_WITH_PAUSES,
        COPYING_TO,
        COPYING_FROM,
        RECYCLE_BIN_EMPTYING,
        RECYLCE_BIN_FILE_DELETE,
        MOVING_TO,
        MOVING_FROM,
        FILE_MOVE,
        FILE_COPY,
        FILE_OPERATION,
        FILE_SEARCH
    }

    public class ShellProgressDialogWPF : FrameworkElement
    {
        string title = "";
        string line1 = "";
        string line2 = "";
        volatile bool hasUserCancelled;
        DateTime resetTime;
        long doneAtReset;
        long lastDone;
        Dispatcher dialogDispatcher;
        Window dialog;
        TextBlock line1Text, line2Text, timeText;
        ProgressBar progressBar;

        public bool ShowMinimizeButton { get; set; }
        public bool ShowTimeRemaining { get; set; } = true;
        public ProgressDialogAnimation Animation { get; set; }

        public string Title
        {
            get { return title; }
            set { title = value; OnDialog(() => dialog.Title = value); }
        }

        public string Line1
        {
            get { return line1; }
            set { line1 = value; OnDialog(() => line1Text.Text = value); }
        }

        public string Line2
        {
            get { return line2; }
            set { line2 = value; OnDialog(() => line2Text.Text = value); }
        }

        public bool HasUserCancelled
        {
            get { return hasUserCancelled; }
        }

        /// <summary>
        /// Opens the dialog, owned by the given window, and returns once it is shown.
        /// </summary>
        public void Show(Window owner)
        {
            Hide();
            hasUserCancelled = false;
            lastDone = 0;
            ResetTimeRemainingEstimate();
            IntPtr ownerHandle = owner != null ? new WindowInteropHelper(owner).Handle : IntPtr.Zero;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                dialogDispatcher = Dispatcher.CurrentDispatcher;
                CreateDialog(ownerHandle);
                dialog.ContentRendered += (s, e) => shown.Set();
                dialog.Show();
                Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.WaitOne();
        }

        public void Hide()
        {
            Dispatcher d = dialogDispatcher;
            if (d == null)
                return;
            dialogDispatcher = null;
            d.Invoke(new Action(() => dialog.Close()));
            d.InvokeShutdown();
        }

        public void SetProgress(long completed, long total)
        {
            long done = Math.Min(completed, total);
            lastDone = done;
            string remaining = "";
            double seconds = (DateTime.Now - resetTime).TotalSeconds;
            if (done > doneAtReset && seconds > 0)
            {
                double left = (total - done) * seconds / (done - doneAtReset);
                remaining = "About " + Math.Ceiling(left) + " seconds remaining";
            }
            OnDialog(() =>
            {
                progressBar.Maximum = Math.Max(total, 1);
                progressBar.Value = done;
                timeText.Text = remaining;
            });
        }

        /// <summary>
        /// Time remaining is worked out from the progress made since the last reset (or Show).
        /// </summary>
        public void ResetTimeRemainingEstimate()
        {
            resetTime = DateTime.Now;
            doneAtReset = lastDone;
        }

        void CreateDialog(IntPtr ownerHandle)
        {
            TextBlock animationText = new TextBlock { Text = Animation.ToString(), Margin = new Thickness(0, 0, 0, 8) };
            line1Text = new TextBlock { Text = line1, Margin = new Thickness(0, 0, 0, 4) };
            line2Text = new TextBlock { Text = line2, Margin = new Thickness(0, 0, 0, 8) };
            progressBar = new ProgressBar { Height = 16, Margin = new Thickness(0, 0, 0, 8) };
            timeText = new TextBlock
            {
                Visibility = ShowTimeRemaining ? Visibility.Visible : Visibility.Collapsed
            };
            Button cancel = new Button { Content = "Cancel", Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            cancel.Click += (s, e) =>
            {
                hasUserCancelled = true;
                cancel.IsEnabled = false;
                line2Text.Text = "Cancelling...";
            };
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            foreach (UIElement element in new UIElement[] { animationText, line1Text, line2Text, progressBar, timeText, cancel })
                panel.Children.Add(element);
            dialog = new Window
            {
                Title = title,
                Content = panel,
                Width = 400,
                SizeToContent = SizeToContent.Height,
                ResizeMode = ShowMinimizeButton ? ResizeMode.CanMinimize : ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            };
            new WindowInteropHelper(dialog).Owner = ownerHandle;
            dialog.Closing += (s, e) =>
            {
                // Closing by the user cancels; Hide closes it after the dispatcher is let go.
                if (dialogDispatcher != null)
                {
                    hasUserCancelled = true;
                    e.Cancel = true;
                }
            };
        }

        void OnDialog(Action action)
        {
            Dispatcher d = dialogDispatcher;
            if (d != null)
                d.BeginInvoke(action);
        }
    }
}
