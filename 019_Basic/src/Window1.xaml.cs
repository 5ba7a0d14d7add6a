/*
 * Loads an Internet shortcut (.url) file into the window's text boxes and combo box, and writes
 * the edited values back out to a chosen file. Both click handlers share the urlLnk object:
 * opening fills it from disk and copies its properties into the controls, and saving clears it,
 * copies the controls back into it and writes it. Save does not depend on a prior open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Media;

using LogicNP.ShellObjects;

namespace Basic
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    /// 
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }

        private void btnOpenShortcut_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

            ofd.DefaultExt = "url";
            ofd.Filter = "Internet Shortcuts(*.url)|*.url";
            ofd.Title = "Select shortcut";

            // The dialog result is not checked here; a cancelled dialog leaves FileName empty,
            // which the next check catches.
            ofd.ShowDialog();

            if ( ofd.FileName == "" )
                return;

            urlLnk.LoadFromFile( ofd.FileName );
            
            txtUrl.Text = urlLnk.Url;
            txtWrkDir.Text = urlLnk.WorkingDirectory;
            txtIcnInx.Text = urlLnk.IconIndex.ToString();
            txtIcnLoc.Text = urlLnk.IconFile;
            txtDscr.Text = urlLnk.Description;
            txtComment.Text = urlLnk.Comments;
            txtHtKy.Text = urlLnk.Hotkey.ToString();
            txtWhtNw.Text = urlLnk.WhatsNew;
            txtAuthor.Text = urlLnk.Author;

            // Normal maps to index 0 and Maximized to index 1; any other value, such as
            // ShowMinimizedNoFocus, falls through to index 2.
            if ( urlLnk.ShowCommand == ShowCommand.Normal )
                cmbShwCmd.SelectedIndex = 0;
            else if ( urlLnk.ShowCommand == ShowCommand.Maximized )
                cmbShwCmd.SelectedIndex = 1;
            else
                cmbShwCmd.SelectedIndex = 2;

        }

        private void btnSaveShortcut_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();

            sfd.DefaultExt = "url";
            sfd.FileName = "doc1";
            sfd.Filter = "Internet Shortcuts(*.url)|*.url";
            sfd.Title = "Save Shortcut";

            // Unlike the open handler, cancelling here is caught by the dialog result itself, so
            // nothing is cleared or written.
            if ( sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK )
                return;

            if ( sfd.FileName == "" )
                return;

            // urlLnk may still hold the last opened shortcut, so it is cleared before the controls
            // are copied into it.
            urlLnk.Clear();

            urlLnk.Url = txtUrl.Text;
            urlLnk.WorkingDirectory = txtWrkDir.Text;
            urlLnk.IconFile = txtIcnLoc.Text;

            string hotKey = txtHtKy.Text;

            // Hotkey text that is neither a whole number nor the Hotkey text shown on loading is
            // ignored and the save continues.
            try
            {
                urlLnk.Hotkey = (Hotkey)Enum.Parse(typeof(Hotkey), hotKey);
            }
            catch { }

            // A blank or non-numeric icon index is refused here, before SaveToFile, so no file is
            // written.
            int iconIndex;
            if (!Int32.TryParse(txtIcnInx.Text, out iconIndex))
            {
                MessageBox.Show("The icon index must be a whole number.", "Save Shortcut");
                return;
            }
            urlLnk.IconIndex = iconIndex;
            urlLnk.Description = txtDscr.Text;
            urlLnk.Comments = txtComment.Text;
            urlLnk.WhatsNew = txtWhtNw.Text;
            urlLnk.Author = txtAuthor.Text;
            // Index 2 is saved as ShowMinimizedNoFocus, so any loaded show command other than
            // Normal or Maximized is written back as that value.
            if (cmbShwCmd.SelectedIndex == 0 )
                urlLnk.ShowCommand = ShowCommand.Normal;
            else if ( cmbShwCmd.SelectedIndex == 1 )
                urlLnk.ShowCommand = ShowCommand.Maximized;
            else
                urlLnk.ShowCommand = ShowCommand.ShowMinimizedNoFocus;

            urlLnk.SaveToFile( sfd.FileName );

        }


    }
}
