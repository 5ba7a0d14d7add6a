// Stand-in for the vendor's app bar component (the real assembly can't be had). It docks its host
// window to an edge of the screen's work area with plain WPF; it does not register a Windows app bar.
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace LogicNP.ShellObjects
{
    public enum DockingEdges
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    /// <summary>
    /// Edges that a window dragged by the user may dock to; None is a flag of its own that lets it
    /// be dragged off its edge.
    /// </summary>
    [Flags]
    public enum DragDockingEdges
    {
        None = 1,
        Left = 2,
        Top = 4,
        Right = 8,
        Bottom = 16
    }

    public class ShellAppBarWPF : FrameworkElement
    {
        const int WM_ENTERSIZEMOVE = 0x0231;
        const int WM_EXITSIZEMOVE = 0x0232;
        // What stays on screen of an auto-hidden bar.
        const double HiddenStrip = 3;

        Window hostWindow;
        DockingEdges dockingEdge = DockingEdges.None;
        // Where the window was before it was docked; empty while it is undocked and left where it is.
        Rect undockedBounds = Rect.Empty;
        // The bar's thickness: its width on Left/Right, its height on Top/Bottom.
        Size barSize;
        bool autoHide;
        bool isAutoHidden;
        bool allowResize = true;
        bool alwaysOnTop;
        Size sizeBeforeDrag;
        // While AutoHide is on, compares the pointer with the window's bounds.
        readonly DispatcherTimer pointerTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };

        public event EventHandler DockingEdgeChanged;

        public ShellAppBarWPF()
        {
            pointerTimer.Tick += PointerTimer_Tick;
        }

        public DragDockingEdges AllowedDragDockingEdges { get; set; } =
            DragDockingEdges.None | DragDockingEdges.Left | DragDockingEdges.Top | DragDockingEdges.Right | DragDockingEdges.Bottom;

        public Window HostWindow
        {
            get { return hostWindow; }
            set
            {
                hostWindow = value;
                if (hostWindow == null)
                    return;
                HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(hostWindow).EnsureHandle());
                source.AddHook(HostWindowHook);
                hostWindow.Topmost = alwaysOnTop;
                ApplyResizeMode();
                Dock();
            }
        }

        public DockingEdges DockingEdge
        {
            get { return dockingEdge; }
            set
            {
                if (value == dockingEdge)
                    return;
                if (dockingEdge == DockingEdges.None && hostWindow != null)
                {
                    undockedBounds = new Rect(hostWindow.Left, hostWindow.Top, hostWindow.ActualWidth, hostWindow.ActualHeight);
                    barSize = undockedBounds.Size;
                }
                dockingEdge = value;
                isAutoHidden = false;
                Dock();
                if (DockingEdgeChanged != null)
                    DockingEdgeChanged(this, EventArgs.Empty);
            }
        }

        public bool AutoHide
        {
            get { return autoHide; }
            set
            {
                autoHide = value;
                isAutoHidden = false;
                pointerTimer.IsEnabled = value;
                Dock();
            }
        }

        public bool IsAutoHidden
        {
            get { return isAutoHidden; }
        }

        public bool AlwaysOnTop
        {
            get { return alwaysOnTop; }
            set
            {
                alwaysOnTop = value;
                if (hostWindow != null)
                    hostWindow.Topmost = value;
            }
        }

        public bool AllowResize
        {
            get { return allowResize; }
            set
            {
                allowResize = value;
                ApplyResizeMode();
            }
        }

        void ApplyResizeMode()
        {
            if (hostWindow != null)
                hostWindow.ResizeMode = allowResize ? ResizeMode.CanResize : ResizeMode.NoResize;
        }

        /// <summary>
        /// Puts the host window against its edge of the work area, stretched along it, at the bar's
        /// thickness. Undocking restores the size and place the window had before it was docked.
        /// </summary>
        void Dock()
        {
            if (hostWindow == null)
                return;
            Rect area = SystemParameters.WorkArea;
            Window w = hostWindow;
            switch (dockingEdge)
            {
                case DockingEdges.None:
                    if (!undockedBounds.IsEmpty)
                    {
                        w.Left = undockedBounds.Left;
                        w.Top = undockedBounds.Top;
                        w.Width = undockedBounds.Width;
                        w.Height = undockedBounds.Height;
                        undockedBounds = Rect.Empty;
                    }
                    return;
                case DockingEdges.Left:
                case DockingEdges.Right:
                    w.Top = area.Top;
                    w.Height = area.Height;
                    w.Width = barSize.Width;
                    w.Left = dockingEdge == DockingEdges.Left ? area.Left : area.Right - w.Width;
                    break;
                default:
                    w.Left = area.Left;
                    w.Width = area.Width;
                    w.Height = barSize.Height;
                    w.Top = dockingEdge == DockingEdges.Top ? area.Top : area.Bottom - w.Height;
                    break;
            }
        }

        void SlideAway()
        {
            Rect area = SystemParameters.WorkArea;
            Window w = hostWindow;
            isAutoHidden = true;
            if (dockingEdge == DockingEdges.Left)
                w.Left = area.Left - w.Width + HiddenStrip;
            else if (dockingEdge == DockingEdges.Right)
                w.Left = area.Right - HiddenStrip;
            else if (dockingEdge == DockingEdges.Top)
                w.Top = area.Top - w.Height + HiddenStrip;
            else
                w.Top = area.Bottom - HiddenStrip;
        }

        /// <summary>
        /// An auto-hiding bar slides away when the pointer leaves the window's whole rectangle, title
        /// bar included, and comes back when the pointer touches the strip left in the work area.
        /// </summary>
        void PointerTimer_Tick(object sender, EventArgs e)
        {
            if (hostWindow == null || !hostWindow.IsVisible || dockingEdge == DockingEdges.None)
                return;
            Rect bounds = new Rect(hostWindow.Left, hostWindow.Top, hostWindow.ActualWidth, hostWindow.ActualHeight);
            bounds.Intersect(SystemParameters.WorkArea);
            bool pointerOver = bounds.Contains(PointerOnScreen());
            if (isAutoHidden && pointerOver)
            {
                isAutoHidden = false;
                Dock();
            }
            else if (!isAutoHidden && !pointerOver)
                SlideAway();
        }

        /// <summary>
        /// The pointer's place on screen in device-independent units, those of the work area and of
        /// the window's bounds (Windows gives it in device pixels).
        /// </summary>
        Point PointerOnScreen()
        {
            System.Drawing.Point p = System.Windows.Forms.Control.MousePosition;
            return PresentationSource.FromVisual(hostWindow).CompositionTarget.TransformFromDevice.Transform(new Point(p.X, p.Y));
        }

        /// <summary>
        /// When the user ends a drag (not a resize) of the window, it docks to the edge that the mouse is nearest
        /// (within a quarter of the work area), or undocks in the middle, where allowed; else it
        /// goes back to its edge. A resize of a docked bar sets its thickness.
        /// </summary>
        IntPtr HostWindowHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_ENTERSIZEMOVE)
                sizeBeforeDrag = hostWindow.RenderSize;
            if (msg == WM_EXITSIZEMOVE)
            {
                DockingEdges target = EdgeAt(PointerOnScreen());
                DragDockingEdges allowed = target == DockingEdges.None ? DragDockingEdges.None
                    : (DragDockingEdges)(1 << (int)target);
                bool dragged = hostWindow.RenderSize == sizeBeforeDrag;
                if (!dragged && (dockingEdge == DockingEdges.Left || dockingEdge == DockingEdges.Right))
                    barSize.Width = hostWindow.ActualWidth;
                else if (!dragged && dockingEdge != DockingEdges.None)
                    barSize.Height = hostWindow.ActualHeight;
                if (dragged && target != dockingEdge && (AllowedDragDockingEdges & allowed) != 0)
                    DockingEdge = target;
                else if (dockingEdge != DockingEdges.None)
                    Dock();
            }
            return IntPtr.Zero;
        }

        static DockingEdges EdgeAt(Point p)
        {
            Rect area = SystemParameters.WorkArea;
            double left = (p.X - area.Left) / area.Width;
            double top = (p.Y - area.Top) / area.Height;
            double nearest = Math.Min(Math.Min(left, 1 - left), Math.Min(top, 1 - top));
            if (nearest > 0.25)
                return DockingEdges.None;
            if (nearest == left)
                return DockingEdges.Left;
            if (nearest == 1 - left)
                return DockingEdges.Right;
            return nearest == top ? DockingEdges.Top : DockingEdges.Bottom;
        }
    }
}
