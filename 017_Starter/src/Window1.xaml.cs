/*
 * Lets the user drive a file-view control from a WPF window. Each checkbox handler copies its
 * box's current state onto the matching fileView property, and the buttons either navigate the
 * view or push text box input into it. Window_Loaded runs the other way: it copies fileView's
 * current settings into the checkboxes so the window opens in step with the control, then picks
 * the view style. All of the window's state lives in fileView; the window keeps no copy of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using LogicNP.FileViewControl;

namespace Starter
{
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }

        private void btnSetCurrentFolder_Click(object sender, RoutedEventArgs e)
        {
            // The text goes through unchanged; this handler does not check whether the path exists
            // or is well formed.
            fileView.CurrentFolder = txtCurrentFolder.Text;
        }

        private void chkShowGridLines_Checked(object sender, RoutedEventArgs e)
        {
            // This reads IsChecked instead of assuming true, so the property follows the box's
            // actual state. IsChecked is a nullable bool, and .Value throws
            // InvalidOperationException when it is null, so each of these checkboxes must stay
            // two-state.
            fileView.ShowGridLines = chkShowGridLines.IsChecked.Value;
        }

        private void chkShowCheckBoxes_Checked(object sender, RoutedEventArgs e)
        {
            fileView.ShowCheckBoxes = chkShowCheckBoxes.IsChecked.Value;
        }

        private void chkFullRowSelect_Checked(object sender, RoutedEventArgs e)
        {
            fileView.FullRowSelect = chkFullRowSelect.IsChecked.Value;
        }
        private void chkTrackSelection_Checked(object sender, RoutedEventArgs e)
        {
            fileView.TrackSelect = chkTrackSelection.IsChecked.Value;
        }
        private void chkHotTracking_Checked(object sender, RoutedEventArgs e)
        {
            fileView.HotTracking = chkHotTracking.IsChecked.Value;
        }
        private void chkAllowMultipleSelection_Checked(object sender, RoutedEventArgs e)
        {
            fileView.AllowMultipleSelection = chkAllowMultipleSelection.IsChecked.Value;
        }
        private void chkFlatScrollBars_Checked(object sender, RoutedEventArgs e)
        {
            fileView.FlatScrollBar = chkFlatScrollBars.IsChecked.Value;
        }
        private void chkAllowDragDrop_Checked(object sender, RoutedEventArgs e)
        {
            fileView.AllowDragDrop = chkAllowDragDrop.IsChecked.Value;
        }
        private void chkAllowItemRenaming_Checked(object sender, RoutedEventArgs e)
        {
            fileView.AllowItemRenaming = chkAllowItemRenaming.IsChecked.Value;
        }

        private void chkAllowFileExecution_Checked(object sender, RoutedEventArgs e)
        {
            fileView.AllowFileExecution = chkAllowFileExecution.IsChecked.Value;
        }

        private void chkAllowDiveIntoFolders_Checked(object sender, RoutedEventArgs e)
        {
            fileView.AllowDiveIntoFolders = chkAllowDiveIntoFolders.IsChecked.Value;
        }

        private void chkShowContextMenus_Checked(object sender, RoutedEventArgs e)
        {
            fileView.ShowContextMenus = chkShowContextMenus.IsChecked.Value;
        }
        private void chkShowHiddenItems_Checked(object sender, RoutedEventArgs e)
        {
            fileView.ShowHiddenItems = chkShowHiddenItems.IsChecked.Value;
        }
        private void chkShowSpecialFolders_Checked(object sender, RoutedEventArgs e)
        {
            fileView.ShowSpecialFolders = chkShowSpecialFolders.IsChecked.Value;
        }
        private void chkShowFolders_Checked(object sender, RoutedEventArgs e)
        {
            fileView.ShowFolders = chkShowFolders.IsChecked.Value;
        }
        private void chkAutoUpdate_Checked(object sender, RoutedEventArgs e)
        {
            fileView.AutoUpdate = chkAutoUpdate.IsChecked.Value;
        }
        private void chkDefaultKeyHandling_Checked(object sender, RoutedEventArgs e)
        {
            fileView.DefaultKeyHandling = chkDefaultKeyHandling.IsChecked.Value;
        }
        private void chkShowInfotips_Checked(object sender, RoutedEventArgs e)
        {
            fileView.ShowInfoTips = chkShowInfotips.IsChecked.Value;
        }
        private void btnGoUp_Click(object sender, RoutedEventArgs e)
        {
            fileView.GoUp();
        }
        private void btnSelectCurrentFolder_Click(object sender, RoutedEventArgs e)
        {
            fileView.SelectCurrentFolder();
        }
        private void btnResetToDesktop_Click(object sender, RoutedEventArgs e)
        {
            fileView.ResetToDesktop();
        }
        private void btnResetToStartingFolder_Click(object sender, RoutedEventArgs e)
        {
            fileView.ResetToStartingFolder();
        }
        private void btnSetFilePattern_Click(object sender, RoutedEventArgs e)
        {
            // The pattern text is passed through unchanged, so an empty text box sets an empty
            // pattern.
            fileView.FilePattern = txtFilePattern.Text;
        }
        private void btnCreateNewFolder_Click(object sender, RoutedEventArgs e)
        {
            fileView.CreateNewFolder(true);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each assignment takes the control's value as the box's initial state. When an
            // assignment changes a box's state, WPF raises that box's event. If the handler above
            // is wired to it, the handler writes the same value back to fileView, so the control's
            // settings stay as they were.
            chkShowSpecialFolders.IsChecked = fileView.ShowSpecialFolders;
            chkShowGridLines.IsChecked = fileView.ShowGridLines;
            chkAllowItemRenaming.IsChecked = fileView.AllowItemRenaming;
            chkAllowMultipleSelection.IsChecked = fileView.AllowMultipleSelection;
            chkTrackSelection.IsChecked = fileView.TrackSelect;
            chkShowCheckBoxes.IsChecked = fileView.ShowCheckBoxes;
            chkHotTracking.IsChecked = fileView.HotTracking;
            chkDefaultKeyHandling.IsChecked = fileView.DefaultKeyHandling;
            chkAllowDragDrop.IsChecked = fileView.AllowDragDrop;
            chkAllowFileExecution.IsChecked = fileView.AllowFileExecution;
            chkAutoUpdate.IsChecked = fileView.AutoUpdate;
            chkFullRowSelect.IsChecked = fileView.FullRowSelect;
            chkShowHiddenItems.IsChecked = fileView.ShowHiddenItems;
            chkFlatScrollBars.IsChecked = fileView.FlatScrollBar;
            chkShowInfotips.IsChecked = fileView.ShowInfoTips;
            chkAllowDiveIntoFolders.IsChecked = fileView.AllowDiveIntoFolders;
            chkShowContextMenus.IsChecked = fileView.ShowContextMenus;
            chkShowFolders.IsChecked = fileView.ShowFolders;
            // This sets the view style after the checkboxes are synced. When the index actually
            // changes, SelectionChanged fires and cmbViewStyle_SelectionChanged applies ViewStyles
            // value 1 to fileView.
            cmbViewStyle.SelectedIndex = 1;
        }

        private void cmbViewStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast turns the combo box position straight into a ViewStyles value, so the item
            // order in the combo box must match the enum's numbers. For example, the third item
            // (index 2) selects the member whose value is 2. With no selection, SelectedIndex is
            // -1, and the cast still produces a ViewStyles value of -1.
            fileView.ViewStyle = (ViewStyles)cmbViewStyle.SelectedIndex;
        }
    }
}
