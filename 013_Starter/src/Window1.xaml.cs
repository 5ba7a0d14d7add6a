using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LogicNP.ShellObjects;

namespace Starter
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : System.Windows.Window
    {
        public Window1()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The change handlers skipped these values while shlIcon was null, so they are copied
            // here. The literals mirror the XAML defaults: the checked Balloon style box and the
            // "30000" timeout text.
            this.shlIcon.BalloonStyle = true;
            this.shlIcon.Tooltip = this.txtTooltip.Text;
            this.shlIcon.BalloonTitle = this.txtBalloonTitle.Text;
            this.shlIcon.BalloonText = this.txtBalloonText.Text;
            this.shlIcon.BalloonTimeout = 30000;
            // A manifest resource name is the default namespace plus the file name. A mismatch
            // returns a null stream, and the Bitmap construction below then throws.
            Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Starter.shellnotifyicon.bmp");
            // Add an ImageList icon to display when the icon visible property is set to true
            this.shlIcon.ImageList.Add(new System.Drawing.Bitmap(s));
            // Set the parent window of the ShellNotifyIcon
            this.shlIcon.HostWindow = this;
            // Set the visible property after all icon settings
            this.shlIcon.Visible = this.chkVisible.IsChecked.Value;
        }

        private void txtTooltip_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged and Checked already fire while InitializeComponent applies the XAML
            // defaults. That happens before shlIcon, declared last in the XAML, is assigned, so
            // the field is still null then.
            if (this.shlIcon != null)
                this.shlIcon.Tooltip = this.txtTooltip.Text;
        }

        private void chkVisible_Checked(object sender, RoutedEventArgs e)
        {
            if (this.shlIcon != null)
                this.shlIcon.Visible = this.chkVisible.IsChecked.Value;
        }

        private void chkBalloonStyle_Checked(object sender, RoutedEventArgs e)
        {
            if (this.shlIcon != null)
                this.shlIcon.BalloonStyle = this.chkBalloonStyle.IsChecked.Value;
        }

        private void txtBalloonTitle_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.shlIcon != null)
                this.shlIcon.BalloonTitle = this.txtBalloonTitle.Text;
        }

        private void txtBalloonText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.shlIcon != null)
                this.shlIcon.BalloonText = this.txtBalloonText.Text;
        }

        private void txtBalloonTimeout_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.shlIcon != null)
            {
                // Empty, non-numeric or out-of-range text makes int.Parse throw. The exception is
                // swallowed, so the icon keeps the last timeout that parsed; typing "3000x" leaves
                // the 3000 parsed one keystroke earlier.
                try
                {
                    this.shlIcon.BalloonTimeout = int.Parse(this.txtBalloonTimeout.Text);
                }
                catch
                {
                }
            }
        }

        private void btnClearLog_Click(object sender, RoutedEventArgs e)
        {
            this.lstLog.Items.Clear();
        }

        private void shlIcon_BalloonHide(object sender, EventArgs e)
        {
            // Each event is inserted at index 0, so the newest appears at the top. Nothing trims
            // the list; only Clear Log empties it.
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "BalloonHide");
        }

        private void shlIcon_BalloonHideTimeout(object sender, EventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "BalloonHideTimeout");
        }

        private void shlIcon_BalloonShow(object sender, EventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "BalloonShow");
        }

        private void shlIcon_BalloonUserClick(object sender, EventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "BalloonUserClick");
        }

        private void shlIcon_Click(object sender, EventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "Click");
        }

        private void shlIcon_DoubleClick(object sender, EventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "BalloonDoubleClick");
            // If the window has been hidden in the tray, then restore it.
            if (this.WindowState == WindowState.Normal)
                this.shlIcon.MaximizeFromTray(this, FormAnimStyles.Sweep);
        }

        private void shlIcon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "MouseDown, Button = " + e.Button);
        }

        private void shlIcon_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "MouseMove, Button = " + e.Button);
        }

        private void shlIcon_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "MouseUp, Button = " + e.Button);
            // If the right mouse button is pressed and the user still wants to display the context menus
            if (e.Button == System.Windows.Forms.MouseButtons.Right && this.chkDisplayCtxMenu.IsChecked == true)
                this.shlIcon.InvokeContextMenu();
        }

        private void shlIcon_ContextMenuItemSelect(object sender, ContextMenuItemEventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "ContextMenuItemSelect, CmdID = " + e.CommandID + ", CmdText = " + e.CommandText);
            // The item is matched by its caption, so this string must stay identical to the one
            // added in shlIcon_ContextMenuPopup.
            if (e.CommandText == "Maximise From Tray")
                this.shlIcon.MaximizeFromTray(this, FormAnimStyles.Sweep);
        }

        private void shlIcon_ContextMenuPopup(object sender, LogicNP.ShellObjects.ContextMenuEventArgs e)
        {
            if (this.chkLogEvents.IsChecked == true)
                this.lstLog.Items.Insert(0, "ContextMenuPopup");
            // These items are added to e.Menu each time the menu pops up, so this handler is the
            // whole menu definition.
            ShellMenuItem mnuTemp;
            // Add a menu item that restores the window from the tray
            mnuTemp = e.Menu.AddItem("Maximise From Tray");
            // Create a separator
            mnuTemp = e.Menu.AddItem("Separator");
            mnuTemp.Separator = true;
            // Add another menu with the checked property set to true
            mnuTemp = e.Menu.AddItem("Checked Menu item");
            mnuTemp.Checked = true;
            // Create another separator
            mnuTemp = e.Menu.AddItem("Separator");
            mnuTemp.Separator = true;
            // Add a parent menu to the menu hierachy. This parent menu has a sub menu.
            mnuTemp = e.Menu.AddItem("Parent Menu item");
            mnuTemp.HasSubMenu = true;
            mnuTemp.SubMenu.AddItem("Sub menu item 1");
            mnuTemp.SubMenu.AddItem("Sub menu item 2");
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.chkMinimiseToTray.IsChecked == true)
            {
                this.shlIcon.MinimizeToTray(this, FormAnimStyles.Sweep);
                // Cancelling keeps the window and process alive, hidden in the tray. With the box
                // unchecked the close goes ahead, and this being the only window, the application
                // exits.
                e.Cancel = true;
            }
        }
    }
}
