/*
 * A window whose buttons, check boxes and text boxes drive the combo box control named shCmbBox.
 * When the window loads, Window_Loaded copies the control's current settings into the check boxes
 * and the lines text box, so the inputs start out matching the control. The check box handlers
 * copy each box's state back into the matching control property. The button handlers either pass
 * text box input to the control, or read its items and show their properties in a Windows Forms
 * message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Forms;

using LogicNP.ShComboBoxControl;

namespace Basic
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

        private void btnItemCount_Click(object sender, RoutedEventArgs e)
        {
            // The count comes straight from the control and is shown as text; nothing is cached in
            // this window.
            System.Windows.Forms.MessageBox.Show("Items Count = " + shCmbBox.ItemsCount.ToString(), 
                "ItemsCount");
        }

        private void btnSelectedItemInfo_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is null when nothing is selected, and the handler then returns without
            // showing anything.
            LogicNP.ShComboBoxControl.ComboBoxItem cmbBoxItem = shCmbBox.SelectedItem;

            if (cmbBoxItem == null)
                return;

            // Builds one message with each property on its own line; values that are not strings,
            // such as Children and the indexes, are turned into text by the string concatenation.
            string sInfo = "Display name = " + cmbBoxItem.DisplayName;
            sInfo += "\nPath = " + cmbBoxItem.Path;
            sInfo += "\nChildren = " + cmbBoxItem.Children;
            sInfo += "\nItem Indent = " + cmbBoxItem.ItemIndent;
            sInfo += "\nItem Index = " + cmbBoxItem.ItemIndex;
            sInfo += "\nIcon Index = " + cmbBoxItem.IconIndex;

            System.Windows.Forms.MessageBox.Show(sInfo, "Selected ComboBoxItem Info.");
        }

        private void btnPreviousItemInfo_Click(object sender, RoutedEventArgs e)
        {
            // The null-conditional stops at a null selection before PreviousItem is read. The
            // message reuses the selected-item title even though it describes the entry before it.
            LogicNP.ShComboBoxControl.ComboBoxItem cmbBoxItem = shCmbBox.SelectedItem?.PreviousItem;

            // If nothing is selected, or the selected entry has no previous item, no message is
            // shown.
            if (cmbBoxItem == null)
                return;

            string sInfo = "Display name = " + cmbBoxItem.DisplayName;
            sInfo += "\nPath = " + cmbBoxItem.Path;
            sInfo += "\nChildren = " + cmbBoxItem.Children;
            sInfo += "\nItem Indent = " + cmbBoxItem.ItemIndent;
            sInfo += "\nItem Index = " + cmbBoxItem.ItemIndex;
            sInfo += "\nIcon Index = " + cmbBoxItem.IconIndex;

            System.Windows.Forms.MessageBox.Show(sInfo, "Selected ComboBoxItem Info.");
        }

        private void btnNextItemInfo_Click(object sender, RoutedEventArgs e)
        {
            // Works like the previous-item handler but follows NextItem, and shows its message
            // under the same title.
            LogicNP.ShComboBoxControl.ComboBoxItem cmbBoxItem = shCmbBox.SelectedItem?.NextItem;

            // If nothing is selected, or the selected entry has no next item, no message is
            // shown.
            if (cmbBoxItem == null)
                return;

            string sInfo = "Display name = " + cmbBoxItem.DisplayName;
            sInfo += "\nPath = " + cmbBoxItem.Path;
            sInfo += "\nChildren = " + cmbBoxItem.Children;
            sInfo += "\nItem Indent = " + cmbBoxItem.ItemIndent;
            sInfo += "\nItem Index = " + cmbBoxItem.ItemIndex;
            sInfo += "\nIcon Index = " + cmbBoxItem.IconIndex;

            System.Windows.Forms.MessageBox.Show(sInfo, "Selected ComboBoxItem Info.");
        }

        private void btnGoUp_Click(object sender, RoutedEventArgs e)
        {
            shCmbBox.GoUp();
        }

        private void btnSetPath_Click(object sender, RoutedEventArgs e)
        {
            // The text box contents go to SetPath exactly as typed, with no checking in this
            // window.
            shCmbBox.SetPath(txtPath.Text);
        }

        private void btnSelItem_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not a base-10 integer selects nothing.
            int index;
            // Surrounding spaces and a sign are accepted, so " 7 " selects index 7 and "-1" passes
            // -1 to SelectItem unchanged.
            if (Int32.TryParse(txtSelItemIndex.Text, out index))
                shCmbBox.SelectItem(index);
        }

        private void btnSetDropDownLines_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not a base-10 integer leaves the number of lines as it is.
            int lines;
            // Any parsed value, including zero or a negative number, is assigned to DropDownLines
            // as it is.
            if (Int32.TryParse(txtDropDownLines.Text, out lines))
                shCmbBox.DropDownLines = lines;
        }

        private void chkEnable_Checked(object sender, RoutedEventArgs e)
        {
            // The check box state is copied straight into the control property; the other check
            // box handlers follow the same pattern.
            shCmbBox.IsEnabled = chkEnable.IsChecked.Value;
        }

        private void chkShowFiles_Checked(object sender, RoutedEventArgs e)
        {
            shCmbBox.ShowFile = chkShowFiles.IsChecked.Value;
        }

        private void chkShowOverlayIcons_Checked(object sender, RoutedEventArgs e)
        {
            shCmbBox.ShowOverlayIcon = chkShowOverlayIcons.IsChecked.Value;
        }

        private void chkShowFullPath_Checked(object sender, RoutedEventArgs e)
        {
            shCmbBox.ShowFullPath = chkShowFullPath.IsChecked.Value;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Reads the control's starting values into the inputs, so the first click on a check
            // box or the lines button acts on the control's real state.
            chkEnable.IsChecked = shCmbBox.IsEnabled;
            chkShowFiles.IsChecked = shCmbBox.ShowFile;
            chkShowFullPath.IsChecked = shCmbBox.ShowFullPath;
            chkShowOverlayIcons.IsChecked = shCmbBox.ShowOverlayIcon;
            txtDropDownLines.Text = shCmbBox.DropDownLines.ToString();
        }
    }
}
