// Stand-in for the vendor's tray icon component (the real assembly can't be had): it hands on to
// WinForms' NotifyIcon. The animation of MinimizeToTray and MaximizeFromTray is taken, not played.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Forms = System.Windows.Forms;

namespace LogicNP.ShellObjects
{
    public enum FormAnimStyles
    {
        None,
        Sweep
    }

    public class ShellNotifyIconWPF : FrameworkElement
    {
        // NotifyIcon refuses a longer tooltip.
        const int MaxTooltip = 63;

        readonly Forms.NotifyIcon notifyIcon = new Forms.NotifyIcon();
        string tooltip = "";
        bool balloonStyle;
        // A balloon asked for and not yet closed.
        bool balloonShown;

        public event EventHandler BalloonShow;
        public event EventHandler BalloonHide;
        public event EventHandler BalloonHideTimeout;
        public event EventHandler BalloonUserClick;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public new event Forms.MouseEventHandler MouseDown;
        public new event Forms.MouseEventHandler MouseMove;
        public new event Forms.MouseEventHandler MouseUp;
        public event EventHandler<ContextMenuEventArgs> ContextMenuPopup;
        public event EventHandler<ContextMenuItemEventArgs> ContextMenuItemSelect;

        public ShellNotifyIconWPF()
        {
            notifyIcon.Click += (s, e) => Raise(Click, e);
            notifyIcon.DoubleClick += (s, e) => Raise(DoubleClick, e);
            notifyIcon.MouseDown += (s, e) => { if (MouseDown != null) MouseDown(this, e); };
            notifyIcon.MouseUp += (s, e) => { if (MouseUp != null) MouseUp(this, e); };
            notifyIcon.MouseMove += (s, e) =>
            {
                // NotifyIcon refuses an empty text and a negative timeout: no balloon, the least timeout.
                if (balloonStyle && !balloonShown && !string.IsNullOrEmpty(BalloonText))
                {
                    balloonShown = true;
                    notifyIcon.ShowBalloonTip(Math.Max(BalloonTimeout, 0), BalloonTitle, BalloonText, Forms.ToolTipIcon.Info);
                }
                if (MouseMove != null)
                    MouseMove(this, e);
            };
            notifyIcon.BalloonTipShown += (s, e) => Raise(BalloonShow, e);
            notifyIcon.BalloonTipClicked += (s, e) => { balloonShown = false; Raise(BalloonUserClick, e); };
            notifyIcon.BalloonTipClosed += (s, e) =>
            {
                // After BalloonHide the balloon is no longer up.
                if (balloonShown)
                    Raise(BalloonHideTimeout, e);
                balloonShown = false;
            };
            Dispatcher.ShutdownStarted += (s, e) => notifyIcon.Dispose();
        }

        /// <summary>
        /// The first image is the icon.
        /// </summary>
        public List<Image> ImageList { get; } = new List<Image>();

        public Window HostWindow { get; set; }
        public string BalloonTitle { get; set; } = "";
        public string BalloonText { get; set; } = "";
        public int BalloonTimeout { get; set; } = 10000;

        public bool Visible
        {
            get { return notifyIcon.Visible; }
            set
            {
                if (value && ImageList.Count > 0)
                    notifyIcon.Icon = Icon.FromHandle(new Bitmap(ImageList[0]).GetHicon());
                if (!value && balloonShown)
                {
                    balloonShown = false;
                    Raise(BalloonHide, EventArgs.Empty);
                }
                notifyIcon.Visible = value;
            }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value ?? "";
                ApplyTooltip();
            }
        }

        /// <summary>
        /// In balloon style the tooltip is shown as a balloon, with BalloonTitle and BalloonText,
        /// when the mouse comes onto the icon.
        /// </summary>
        public bool BalloonStyle
        {
            get { return balloonStyle; }
            set
            {
                balloonStyle = value;
                ApplyTooltip();
            }
        }

        void ApplyTooltip()
        {
            notifyIcon.Text = balloonStyle ? "" : tooltip.Substring(0, Math.Min(tooltip.Length, MaxTooltip));
        }

        public void InvokeContextMenu()
        {
            ShellMenu menu = new ShellMenu();
            if (ContextMenuPopup != null)
                ContextMenuPopup(this, new ContextMenuEventArgs(menu));
            if (HostWindow != null)
                HostWindow.Activate();
            menu.Show(item =>
            {
                if (ContextMenuItemSelect != null)
                    ContextMenuItemSelect(this, new ContextMenuItemEventArgs(item));
            });
        }

        public void MinimizeToTray(Window window, FormAnimStyles style)
        {
            window.Hide();
        }

        public void MaximizeFromTray(Window window, FormAnimStyles style)
        {
            window.Show();
            window.Activate();
        }

        void Raise(EventHandler handler, EventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }
    }
}
