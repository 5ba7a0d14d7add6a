/*
 * Main window of a demo that drives a shell progress dialog from WPF controls: the title box,
 * checkboxes and animation combo box write straight to the dialog's properties, and Window_Loaded
 * first copies the dialog's current settings back into those controls. The Show button opens the
 * dialog, waits five seconds, then runs the number of one-second steps typed in the duration box,
 * updating the text lines and progress bar each step. It stops early if the user cancels, and then
 * hides the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LogicNP.ShellObjects;
using System.Runtime.InteropServices;
using System.Threading;

namespace Starter {
    public partial class Window1 : System.Windows.Window {

        /// <summary>
        /// Step count for the Show loop, set to 10 on load and replaced by parsing txtDuration each
        /// time Show is clicked.
        /// </summary>
        private int duration;

        /// <summary>
        /// Win32 tick count: milliseconds since the system started, as a 32-bit value.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern Int32 GetTickCount();

        /// <summary>
        /// Maps combo box positions to animations: cmbAnimation.SelectedIndex is used directly as
        /// an index here, so the combo items must be listed in this same order.
        /// </summary>
        private ProgressDialogAnimation[] animation = new ProgressDialogAnimation[] {
            ProgressDialogAnimation.FLYING_PAPER,
            ProgressDialogAnimation.FLYING_PAPER_WITH_PAUSES,
            ProgressDialogAnimation.COPYING_TO,
            ProgressDialogAnimation.COPYING_FROM,
            ProgressDialogAnimation.RECYCLE_BIN_EMPTYING,
            ProgressDialogAnimation.RECYLCE_BIN_FILE_DELETE,
            ProgressDialogAnimation.MOVING_TO,
            ProgressDialogAnimation.MOVING_FROM,
            ProgressDialogAnimation.FILE_MOVE,
            ProgressDialogAnimation.FILE_COPY,
            ProgressDialogAnimation.FILE_OPERATION,
            ProgressDialogAnimation.FILE_SEARCH
         };

        /// <summary>
        /// Window1
        /// </summary>
        public Window1() {

            this.InitializeComponent();
        }

        private void SimulateTimeSpent(int ms)
        {
            // Simulate some actions happening which take time
            int startTime = GetTickCount();
            // For example, a start of 5000 with ms = 1000 gives an end of 6000.
            int endTime = startTime + ms;

            // Checks the clock every 100 ms, so the wait can run up to about 100 ms past the
            // target.
            while (GetTickCount() < (endTime))
            {
                Thread.Sleep(100);
            }
        }

        #region Event Handlers
        private void txtTitle_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            shellProgressDialog1.Title = txtTitle.Text;
        }

        private void chkShowMinimiseButton_Checked(object sender, RoutedEventArgs e)
        {
            shellProgressDialog1.ShowMinimizeButton = (bool)chkShowMinimiseButton.IsChecked;
        }

        private void chkShowTimeRemaining_Checked(object sender, RoutedEventArgs e)
        {
            shellProgressDialog1.ShowTimeRemaining = (bool)chkShowTimeRemaining.IsChecked;
        }

        private void chkShowTimeRemaining_Unchecked(object sender, RoutedEventArgs e)
        {
            shellProgressDialog1.ShowTimeRemaining = (bool)chkShowTimeRemaining.IsChecked;
        }

        private void cmbAnimation_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            shellProgressDialog1.Animation = animation[cmbAnimation.SelectedIndex];
        }

        /// <summary>
        /// Linear search giving the combo index of an animation, or -1 when it is not in the array,
        /// which WPF treats as no selection.
        /// </summary>
        private int GetAnimationSelected(ProgressDialogAnimation selAnim)
        {
            for (int i = 0; i < animation.Length; i++)
            {
                if (selAnim == animation[i])
                {
                    return i;
                }
            }
            return -1;
        }
        private void txtDuration_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {

        }

        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            shellProgressDialog1.Show(this);
            shellProgressDialog1.Line1 = "Calculating time required..";

            // Estimate time, by simulating time spent
            SimulateTimeSpent(5000);

            // The five-second lead-in is left out of the dialog's time-remaining estimate, which
            // then counts from the start of the step loop.
            shellProgressDialog1.ResetTimeRemainingEstimate();

            // Simulate some operation
            int loop = 1;
            // Empty or non-numeric text counts as 0. A value of 0 or less skips the loop, so the
            // dialog hides right after the 5 s lead-in.
            Int32.TryParse(txtDuration.Text, out duration);
            while (loop <= duration)
            {
                // With duration 10 the first pass shows "Performing step 1 of 10".
                shellProgressDialog1.Line1 = "Performing step " + loop + " of " + duration;
                shellProgressDialog1.Line2 = "Current time : " + System.DateTime.Now.ToString("hh:mm:ss");
                SimulateTimeSpent(1000);
                // Because loop is bumped before SetProgress, loop - 1 is the number of finished
                // steps: after the third step the bar reads 3 of 10.
                loop++;

                // Progress bar completion based on a completed action
                shellProgressDialog1.SetProgress(loop - 1, duration);

                // Shows the user cancel exits the operation
                if (shellProgressDialog1.HasUserCancelled)
                {
                    // Need some delay (simulation) to show Cancellation Message
                    SimulateTimeSpent(3000);
                    // Leaving the loop goes straight to Hide below.
                    break;
                }
            }
            // All done! Hide the dialog
            shellProgressDialog1.Hide();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The controls are filled from the dialog's own settings, so the window starts out
            // matching the dialog.
            cmbAnimation.SelectedIndex = GetAnimationSelected(shellProgressDialog1.Animation);
            txtTitle.Text = "Performaing Operation...";
            shellProgressDialog1.Title = txtTitle.Text;
            chkShowMinimiseButton.IsChecked = shellProgressDialog1.ShowMinimizeButton;
            chkShowTimeRemaining.IsChecked = shellProgressDialog1.ShowTimeRemaining;
            txtDuration.Text = "10";
            duration = 10;
        }
        #endregion
    }
}
