/*
 * A WPF window that switches systemIdleTimer on or off, sets its IdleTimeout from a text box,
 * shows its SystemIdleTime on each Tick, and logs SystemIdle and SystemResume events with
 * timestamps in a list that a button clears.
 */
namespace Starter {
    
    
    /// <summary>
    /// Window1
    /// </summary>
    public partial class Window1 : System.Windows.Window {
        
        public Window1() {
            this.InitializeComponent();
        }
        
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            // The checkbox starts from the timer's current Enabled value, not a fixed default.
            chkEnabled.IsChecked = systemIdleTimer.Enabled;
            txtIdleTimeout.Text = "5000";
            lblIdleTime.Content = "Time Idle For : ";
        }

        private void systemIdleTimer_SystemIdle(object sender, System.EventArgs e) {
            lstEvents.Items.Add("SystemIdle event fired. Current time = " + System.DateTime.Now.ToString());
        }

        private void systemIdleTimer_SystemResume(object sender, System.EventArgs e) {
            lstEvents.Items.Add("SystemResume event fired. Current time = " + System.DateTime.Now.ToString());
        }

        private void systemIdleTimer_Tick(object sender, System.EventArgs e) {
            // Refreshed only on Tick, so the label shows the idle time as of the last tick.
            lblIdleTime.Content = "Time Idle For : " + systemIdleTimer.SystemIdleTime.ToString() + " ms";
        }

        private void chkEnabled_Checked(object sender, System.Windows.RoutedEventArgs e) {
            systemIdleTimer.Enabled = (bool)chkEnabled.IsChecked;
        }

        private void txtIdleTimeout_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            int timeout;
            // Text that is not an int, such as an empty box or "5s", keeps the previous
            // IdleTimeout; negative numbers parse and are passed on.
            if (int.TryParse(txtIdleTimeout.Text, out timeout)) {
                systemIdleTimer.IdleTimeout = timeout;
            }
        }

        private void btnClear_Click(object sender, System.Windows.RoutedEventArgs e) {
            lstEvents.Items.Clear();
        }
    }
}
