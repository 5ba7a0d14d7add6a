/*
 * Shows popup notifications through the shellPN component and records each of its events in the
 * lstLog list box, newest first. Window_Loaded configures the component, shows a welcome popup,
 * then changes the defaults. BeforePopup stamps each popup with a sequence number taken from cnt,
 * and every other handler reads that number back from UserData to tag its log line. The options
 * button opens the popup's context menu, which raises ContextMenuPopup, where extra items are
 * added.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using LogicNP.ShellObjects;

namespace EventLog
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Next popup number; BeforePopup stores it in the popup's UserData and then increments it,
        /// so numbers follow the order in which BeforePopup fires.
        /// </summary>
        private int cnt;
        public Window1()
        {
            InitializeComponent();
        }

        private void btnShowPopup_Click(object sender, RoutedEventArgs e)
        {
            shellPN.ShowPopup();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // These size and direction settings are in place when the welcome popup below is
            // created.
            shellPN.AutoPopupWidth = 350;
            shellPN.AutoPopupHeight = 120;
            shellPN.AutoPositioningDirection = AutoPositioningDirections.TopLeft
                | AutoPositioningDirections.BottomRight;
            System.IO.Stream stream =
                Assembly.GetExecutingAssembly().GetManifestResourceStream
                (typeof(Window1), "backimage.bmp");
            shellPN.BackImage =
                new System.Drawing.Bitmap(stream);
            stream.Close();
            stream = Assembly.GetExecutingAssembly().GetManifestResourceStream
                (typeof(Window1), "logoimage.bmp");
            shellPN.LogoImage =
                new System.Drawing.Bitmap(stream);
            stream.Close();
            // The welcome popup is created and shown here, before the size, direction and link
            // settings are changed below.
            ShellPopup popup = shellPN.CreatePopup();
            popup.VisualStyle = VisualStyles.Sunken | VisualStyles.NoClose;
            popup.ActiveShowTime = 0;
            popup.TextString = "Welcome to the ShellPopupNotification Advanced sample";
            popup.ShowOptionsButton = false;
            popup.TextVAlign = VAlignments.Bottom;
            popup.TextHAlign = HAlignments.Right;
            popup.Show();
            // From here on, shellPN has a 170 by 170 size, bottom-left positioning and a link
            // string, where the welcome popup was created at 350 by 120.
            shellPN.AutoPositioningDirection = AutoPositioningDirections.BottomLeft;
            shellPN.AutoPopupWidth = 170;
            shellPN.AutoPopupHeight = 170;
            shellPN.LinkString = "http://www.vendor.example";
            // Numbering starts at 1, so the first BeforePopup after loading logs "Popup No : 1"
            // and leaves cnt at 2.
            cnt = 1;
        }

        private void btnClearLog_Click(object sender, RoutedEventArgs e)
        {
            lstLog.Items.Clear();
        }

        private void shellPN_AfterClose(object sender, ShellPopupEventArgs e)
        {
            // Each log line is inserted at index 0, so the most recent event appears at the top of
            // the list.
            lstLog.Items.Insert(0, "AfterClose, Popup No : " + ((int)e.Popup.UserData).ToString());
        }

        private void shellPN_AfterPopup(object sender, ShellPopupEventArgs e)
        {
            lstLog.Items.Insert(0, "AfterPopup, Popup No : " + ((int)e.Popup.UserData).ToString());
        }

        private void shellPN_BeforeClose(object sender, ShellPopupEventArgs e)
        {
            lstLog.Items.Insert(0, "BeforeClose, Popup No : " + ((int)e.Popup.UserData).ToString());
        }

        private void shellPN_CloseButtonClick(object sender, ShellPopupCancelEventArgs e)
        {
            lstLog.Items.Insert(0, "CloseButtonClick, Popup No : " + ((int)e.Popup.UserData).ToString());
        }

        /// <summary>
        /// This is the only place UserData is assigned, and the other handlers unbox it as int. For
        /// example, with cnt at 3 the popup is tagged 3, logged as "Popup No : 3", and cnt becomes
        /// 4.
        /// </summary>
        private void shellPN_BeforePopup(object sender, ShellPopupEventArgs e)
        {
            e.Popup.UserData = cnt;
            lstLog.Items.Insert(0, "BeforePopup, Popup No : " + ((int)e.Popup.UserData).ToString());
            cnt++;
        }

        private void shellPN_ContextMenuItemSelect(object sender, ShellPopupContextMenuItemEventArgs e)
        {
            lstLog.Items.Insert(0, "ContextMenuItemSelect, Popup No : " + ((int)e.Popup.UserData).ToString() +
                ", Menu Text = " + e.CommandText + ",Menu ID  = " + e.CommandID);
        }

        private void shellPN_ContextMenuPopup(object sender, ShellPopupContextMenuEventArgs e)
        {
            lstLog.Items.Insert(0, "ContextMenuPopup, Popup No : " + ((int)e.Popup.UserData).ToString());
            // The items are added to e.Menu each time this event is raised: a checked item, a
            // separator, and a parent item with two sub items.
            ShellMenuItem mi = e.Menu.AddItem(
                "Checked Menu Item");
            mi.Checked = true;
            mi = e.Menu.AddItem("Separator");
            mi.Separator = true;
            mi = e.Menu.AddItem("Parent Menu Item");
            mi.HasSubMenu = true;
            mi.SubMenu.AddItem("Sub menu item 1");
            mi.SubMenu.AddItem("Sub menu item 2");
        }

        private void shellPN_MouseDown(object sender, ShellPopupMouseEventArgs e)
        {
            lstLog.Items.Insert(0, "MouseDown, Popup No : " + ((int)e.Popup.UserData).ToString() +
                ", MouseKeyState = " + e.MouseKeyState.ToString() + ", X = " +
                e.X.ToString() + ", Y = " + e.Y.ToString());
        }

        private void shellPN_MouseUp(object sender, ShellPopupMouseEventArgs e)
        {
            lstLog.Items.Insert(0, "MouseUp, Popup No : " + ((int)e.Popup.UserData).ToString() +
                ", MouseKeyState = " + e.MouseKeyState.ToString() + ", X = " +
                e.X.ToString() + ", Y = " + e.Y.ToString());
        }

        private void shellPN_MouseMove(object sender, ShellPopupMouseEventArgs e)
        {
            // Besides the coordinates, each move also logs the popup's HitTest result for the same
            // X and Y.
            lstLog.Items.Insert(0, "MouseMove, Popup No : " + ((int)e.Popup.UserData).ToString() +
                ", MouseKeyState = " + e.MouseKeyState.ToString() + ", X = " +
                e.X.ToString() + ", Y = " + e.Y.ToString() + ", HitTest = " +
                e.Popup.HitTest(e.X, e.Y).ToString());
        }

        private void shellPN_OptionsButtonClick(object sender, ShellPopupEventArgs e)
        {
            lstLog.Items.Insert(0, "OptionsButtonClick, Popup No : " + ((int)e.Popup.UserData).ToString());
            // Opening the menu from here raises ContextMenuPopup, so the log shows
            // OptionsButtonClick followed by ContextMenuPopup.
            e.Popup.InvokeContextMenu();
        }

        private void shellPN_LinkClick(object sender, ShellPopupEventArgs e)
        {
            lstLog.Items.Insert(0, "Link Clicked, Popup No : " + ((int)e.Popup.UserData).ToString() + " Link : " +
                e.Popup.LinkString);
        }
    }
}
