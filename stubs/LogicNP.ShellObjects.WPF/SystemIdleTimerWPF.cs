// Stand-in for the vendor's system idle timer (the real assembly can't be had). System-wide idle
// time is the Windows shell's: here it is the time since the last key, mouse button, wheel or pointer
// move that WPF saw in this program.
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace LogicNP.ShellObjects
{
    public class SystemIdleTimerWPF : FrameworkElement
    {
        readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        DateTime lastInput = DateTime.Now;
        System.Drawing.Point pointer = System.Windows.Forms.Control.MousePosition;
        bool idle;

        public event EventHandler Tick;
        public event EventHandler SystemIdle;
        public event EventHandler SystemResume;

        public SystemIdleTimerWPF()
        {
            timer.Tick += Timer_Tick;
            InputManager.Current.PreProcessInput += (s, e) =>
            {
                InputEventArgs input = e.StagingItem.Input;
                if (input is KeyEventArgs || input is MouseButtonEventArgs || input is MouseWheelEventArgs ||
                    input is MouseEventArgs && PointerMoved())
                    OnInput();
            };
        }

        /// <summary>Milliseconds without input after which SystemIdle is raised.</summary>
        public int IdleTimeout { get; set; } = 60000;

        public bool Enabled
        {
            get { return timer.IsEnabled; }
            set { timer.IsEnabled = value; }
        }

        /// <summary>Milliseconds since the last input.</summary>
        public int SystemIdleTime
        {
            get { return (int)(DateTime.Now - lastInput).TotalMilliseconds; }
        }

        /// <summary>
        /// WPF makes up mouse events after a layout change while the pointer stands still: those
        /// are no input.
        /// </summary>
        bool PointerMoved()
        {
            System.Drawing.Point now = System.Windows.Forms.Control.MousePosition;
            bool moved = now != pointer;
            pointer = now;
            return moved;
        }

        void OnInput()
        {
            lastInput = DateTime.Now;
            if (idle && Enabled)
            {
                idle = false;
                if (SystemResume != null)
                    SystemResume(this, EventArgs.Empty);
            }
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            if (Tick != null)
                Tick(this, EventArgs.Empty);
            if (!idle && SystemIdleTime >= IdleTimeout)
            {
                idle = true;
                if (SystemIdle != null)
                    SystemIdle(this, EventArgs.Empty);
            }
        }
    }
}
