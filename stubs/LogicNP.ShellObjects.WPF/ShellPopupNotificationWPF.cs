// Stand-in for the vendor's popup notification component (the real assembly can't be had): each
// popup is a small borderless topmost WPF window at a corner of the work area.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Forms = System.Windows.Forms;

namespace LogicNP.ShellObjects
{
    /// <summary>
    /// The corner that popups appear at. Two opposite corners together centre the popup along
    /// that axis (TopLeft | BottomRight: the middle of the screen).
    /// </summary>
    [Flags]
    public enum AutoPositioningDirections
    {
        TopLeft = Left | Top,
        TopRight = Right | Top,
        BottomLeft = Left | Bottom,
        BottomRight = Right | Bottom,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8
    }

    [Flags]
    public enum VisualStyles
    {
        Raised = 0,
        Sunken = 1,
        NoClose = 2
    }

    public enum VAlignments
    {
        Top,
        Middle,
        Bottom
    }

    public enum HAlignments
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// The part of a popup at a point.
    /// </summary>
    public enum PopupHitTest
    {
        None,
        Background,
        Logo,
        Text,
        Link,
        CloseButton,
        OptionsButton
    }

    public class ShellPopupEventArgs : EventArgs
    {
        public ShellPopupEventArgs(ShellPopup popup)
        {
            Popup = popup;
        }

        public ShellPopup Popup { get; }
    }

    public class ShellPopupCancelEventArgs : CancelEventArgs
    {
        public ShellPopupCancelEventArgs(ShellPopup popup)
        {
            Popup = popup;
        }

        public ShellPopup Popup { get; }
    }

    public class ShellPopupContextMenuEventArgs : ShellPopupEventArgs
    {
        public ShellPopupContextMenuEventArgs(ShellPopup popup, ShellMenu menu) : base(popup)
        {
            Menu = menu;
        }

        public ShellMenu Menu { get; }
    }

    public class ShellPopupContextMenuItemEventArgs : ShellPopupEventArgs
    {
        public ShellPopupContextMenuItemEventArgs(ShellPopup popup, ShellMenuItem item) : base(popup)
        {
            CommandID = item.CommandID;
            CommandText = item.Caption;
        }

        public int CommandID { get; }
        public string CommandText { get; }
    }

    public class ShellPopupMouseEventArgs : ShellPopupEventArgs
    {
        public ShellPopupMouseEventArgs(ShellPopup popup, Forms.MouseButtons mouseKeyState, int x, int y) : base(popup)
        {
            MouseKeyState = mouseKeyState;
            X = x;
            Y = y;
        }

        public Forms.MouseButtons MouseKeyState { get; }
        public int X { get; }
        public int Y { get; }
    }

    public class ShellPopupNotificationWPF : FrameworkElement
    {
        internal readonly List<ShellPopup> OpenPopups = new List<ShellPopup>();

        public event EventHandler<ShellPopupEventArgs> BeforePopup;
        public event EventHandler<ShellPopupEventArgs> AfterPopup;
        public event EventHandler<ShellPopupCancelEventArgs> CloseButtonClick;
        public event EventHandler<ShellPopupEventArgs> BeforeClose;
        public event EventHandler<ShellPopupEventArgs> AfterClose;
        public event EventHandler<ShellPopupEventArgs> OptionsButtonClick;
        public event EventHandler<ShellPopupEventArgs> LinkClick;
        public event EventHandler<ShellPopupContextMenuEventArgs> ContextMenuPopup;
        public event EventHandler<ShellPopupContextMenuItemEventArgs> ContextMenuItemSelect;
        public new event EventHandler<ShellPopupMouseEventArgs> MouseDown;
        public new event EventHandler<ShellPopupMouseEventArgs> MouseUp;
        public new event EventHandler<ShellPopupMouseEventArgs> MouseMove;

        public int AutoPopupWidth { get; set; } = 200;
        public int AutoPopupHeight { get; set; } = 120;
        public AutoPositioningDirections AutoPositioningDirection { get; set; } = AutoPositioningDirections.BottomRight;
        public System.Drawing.Bitmap BackImage { get; set; }
        public System.Drawing.Bitmap LogoImage { get; set; }
        public string LinkString { get; set; } = "";

        /// <summary>
        /// A popup with the component's present settings, not yet shown.
        /// </summary>
        public ShellPopup CreatePopup()
        {
            return new ShellPopup(this);
        }

        public void ShowPopup()
        {
            CreatePopup().Show();
        }

        internal void OnBeforePopup(ShellPopup p) { if (BeforePopup != null) BeforePopup(this, new ShellPopupEventArgs(p)); }
        internal void OnAfterPopup(ShellPopup p) { if (AfterPopup != null) AfterPopup(this, new ShellPopupEventArgs(p)); }
        internal void OnBeforeClose(ShellPopup p) { if (BeforeClose != null) BeforeClose(this, new ShellPopupEventArgs(p)); }
        internal void OnAfterClose(ShellPopup p) { if (AfterClose != null) AfterClose(this, new ShellPopupEventArgs(p)); }
        internal void OnOptionsButtonClick(ShellPopup p) { if (OptionsButtonClick != null) OptionsButtonClick(this, new ShellPopupEventArgs(p)); }
        internal void OnLinkClick(ShellPopup p) { if (LinkClick != null) LinkClick(this, new ShellPopupEventArgs(p)); }

        internal bool OnCloseButtonClick(ShellPopup p)
        {
            ShellPopupCancelEventArgs e = new ShellPopupCancelEventArgs(p);
            if (CloseButtonClick != null)
                CloseButtonClick(this, e);
            return !e.Cancel;
        }

        internal void OnContextMenu(ShellPopup p)
        {
            ShellMenu menu = new ShellMenu();
            if (ContextMenuPopup != null)
                ContextMenuPopup(this, new ShellPopupContextMenuEventArgs(p, menu));
            menu.Show(item =>
            {
                if (ContextMenuItemSelect != null)
                    ContextMenuItemSelect(this, new ShellPopupContextMenuItemEventArgs(p, item));
            });
        }

        internal void OnMouse(ShellPopup p, MouseEventArgs e, Window window)
        {
            EventHandler<ShellPopupMouseEventArgs> handler = e.RoutedEvent == UIElement.MouseDownEvent ? MouseDown
                : e.RoutedEvent == UIElement.MouseUpEvent ? MouseUp : MouseMove;
            if (handler == null)
                return;
            Point at = e.GetPosition(window);
            Forms.MouseButtons buttons = Forms.MouseButtons.None;
            if (e.LeftButton == MouseButtonState.Pressed) buttons |= Forms.MouseButtons.Left;
            if (e.RightButton == MouseButtonState.Pressed) buttons |= Forms.MouseButtons.Right;
            if (e.MiddleButton == MouseButtonState.Pressed) buttons |= Forms.MouseButtons.Middle;
            handler(this, new ShellPopupMouseEventArgs(p, buttons, (int)at.X, (int)at.Y));
        }
    }

    public class ShellPopup
    {
        // The show time of a popup whose ActiveShowTime is not set.
        const int DefaultShowTime = 5000;

        readonly ShellPopupNotificationWPF owner;
        readonly int width, height;
        readonly AutoPositioningDirections direction;
        readonly System.Drawing.Bitmap backImage, logoImage;
        Window window;

        internal ShellPopup(ShellPopupNotificationWPF owner)
        {
            this.owner = owner;
            width = owner.AutoPopupWidth;
            height = owner.AutoPopupHeight;
            direction = owner.AutoPositioningDirection;
            backImage = owner.BackImage;
            logoImage = owner.LogoImage;
            LinkString = owner.LinkString;
        }

        public VisualStyles VisualStyle { get; set; }
        /// <summary>Milliseconds the popup stays; 0 or less: the default time.</summary>
        public int ActiveShowTime { get; set; }
        public string TextString { get; set; } = "";
        public bool ShowOptionsButton { get; set; } = true;
        public VAlignments TextVAlign { get; set; } = VAlignments.Middle;
        public HAlignments TextHAlign { get; set; } = HAlignments.Center;
        public string LinkString { get; set; }
        public object UserData { get; set; }

        public void Show()
        {
            owner.OnBeforePopup(this);
            window = CreateWindow();
            owner.OpenPopups.Add(this);
            window.Show();
            DispatcherTimer timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(ActiveShowTime > 0 ? ActiveShowTime : DefaultShowTime)
            };
            timer.Tick += (s, e) => { timer.Stop(); Close(); };
            timer.Start();
            owner.OnAfterPopup(this);
        }

        public PopupHitTest HitTest(int x, int y)
        {
            if (window == null || x < 0 || y < 0 || x >= window.ActualWidth || y >= window.ActualHeight)
                return PopupHitTest.None;
            for (DependencyObject hit = window.InputHitTest(new Point(x, y)) as DependencyObject; hit != null;
                hit = VisualTreeHelper.GetParent(hit))
            {
                FrameworkElement element = hit as FrameworkElement;
                if (element != null && element.Tag is PopupHitTest)
                    return (PopupHitTest)element.Tag;
            }
            return PopupHitTest.Background;
        }

        public void InvokeContextMenu()
        {
            owner.OnContextMenu(this);
        }

        void Close()
        {
            if (window == null)
                return;
            owner.OnBeforeClose(this);
            window.Close();
            window = null;
            owner.OpenPopups.Remove(this);
            owner.OnAfterClose(this);
        }

        Window CreateWindow()
        {
            Grid grid = new Grid();
            if (backImage != null)
                grid.Children.Add(new Image { Source = ToSource(backImage), Stretch = Stretch.Fill });
            if (logoImage != null)
                grid.Children.Add(new Image
                {
                    Source = ToSource(logoImage), Stretch = Stretch.None, Margin = new Thickness(6),
                    HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top,
                    Tag = PopupHitTest.Logo
                });
            grid.Children.Add(new TextBlock
            {
                Text = TextString, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(8, 24, 8, 24),
                VerticalAlignment = TextVAlign == VAlignments.Top ? VerticalAlignment.Top
                    : TextVAlign == VAlignments.Middle ? VerticalAlignment.Center : VerticalAlignment.Bottom,
                HorizontalAlignment = TextHAlign == HAlignments.Left ? HorizontalAlignment.Left
                    : TextHAlign == HAlignments.Center ? HorizontalAlignment.Center : HorizontalAlignment.Right,
                TextAlignment = TextHAlign == HAlignments.Left ? TextAlignment.Left
                    : TextHAlign == HAlignments.Center ? TextAlignment.Center : TextAlignment.Right,
                Tag = PopupHitTest.Text
            });
            if (!string.IsNullOrEmpty(LinkString))
            {
                TextBlock link = new TextBlock
                {
                    Text = LinkString, Foreground = Brushes.Blue, TextDecorations = TextDecorations.Underline,
                    Cursor = Cursors.Hand, Margin = new Thickness(8, 4, 8, 4),
                    HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Bottom,
                    Tag = PopupHitTest.Link
                };
                link.MouseLeftButtonUp += (s, e) => owner.OnLinkClick(this);
                grid.Children.Add(link);
            }
            StackPanel buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(2)
            };
            if (ShowOptionsButton)
                buttons.Children.Add(TitleButton("\u25BE", PopupHitTest.OptionsButton, () => owner.OnOptionsButtonClick(this)));
            if ((VisualStyle & VisualStyles.NoClose) == 0)
                buttons.Children.Add(TitleButton("\u2715", PopupHitTest.CloseButton, () =>
                {
                    if (owner.OnCloseButtonClick(this))
                        Close();
                }));
            grid.Children.Add(buttons);

            bool sunken = (VisualStyle & VisualStyles.Sunken) != 0;
            Window w = new Window
            {
                WindowStyle = WindowStyle.None, ResizeMode = ResizeMode.NoResize, Topmost = true,
                ShowInTaskbar = false, ShowActivated = false, Width = width, Height = height,
                Background = SystemColors.InfoBrush,
                Content = new Border
                {
                    Child = grid, BorderThickness = new Thickness(2),
                    BorderBrush = sunken ? SystemColors.ControlDarkDarkBrush : SystemColors.ControlLightLightBrush
                }
            };
            Place(w);
            w.MouseDown += (s, e) => owner.OnMouse(this, e, w);
            w.MouseUp += (s, e) =>
            {
                owner.OnMouse(this, e, w);
                if (e.ChangedButton == MouseButton.Right)
                    InvokeContextMenu();
            };
            w.MouseMove += (s, e) => owner.OnMouse(this, e, w);
            return w;
        }

        Button TitleButton(string text, PopupHitTest part, Action click)
        {
            Button button = new Button { Content = text, Width = 18, Height = 18, Padding = new Thickness(0), Tag = part };
            button.Click += (s, e) => click();
            return button;
        }

        /// <summary>
        /// Puts the window at its corner of the work area, past the popups already open there.
        /// </summary>
        void Place(Window w)
        {
            Rect area = SystemParameters.WorkArea;
            bool left = (direction & AutoPositioningDirections.Left) != 0;
            bool right = (direction & AutoPositioningDirections.Right) != 0;
            bool top = (direction & AutoPositioningDirections.Top) != 0;
            bool bottom = (direction & AutoPositioningDirections.Bottom) != 0;
            double offset = 0;
            foreach (ShellPopup open in owner.OpenPopups)
                if (open.direction == direction)
                    offset += open.height;
            w.Left = left == right ? area.Left + (area.Width - width) / 2 : left ? area.Left : area.Right - width;
            w.Top = top == bottom ? area.Top + (area.Height - height) / 2 + offset
                : top ? area.Top + offset : area.Bottom - height - offset;
        }

        static BitmapSource ToSource(System.Drawing.Bitmap bitmap)
        {
            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }
    }
}
