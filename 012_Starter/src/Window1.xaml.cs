using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;

namespace Starter
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }

        //
        // source folder choosen
        //
        private void btnSrcFolder_Click(object sender, RoutedEventArgs e)
        {
            // Show the FolderBrowserDialog.
            string result = BrowseFolder.GetPath("Choose a Source folder");

            // GetPath returns an empty string when the dialog is cancelled or the folder has no
            // file-system path, so nothing is added.
            if (result == "")
                return;            
                
                
            // GetPath always appends a trailing backslash, so it is stripped before storing; e.g.
            // C:\Temp\ becomes C:\Temp. A drive root such as C:\ keeps it, as C: alone names the
            // drive's current folder.
            if (result.EndsWith(@"\") && result != System.IO.Path.GetPathRoot(result))
            {
                result = result.TrimEnd(new char[] { '\\' });
            }
                

            // add it to the shell data object for the copy/for the move
            // or delete or rename operation
            shellFileOperation1.SourceFiles.Add(result);

            // add it to the list box
            lstSource.Items.Add(result);

        }


        private void btnSrcFile_Click(object sender, RoutedEventArgs e)
        {
            // Show the OpenFileDialog.
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.Multiselect = true;
            openFileDialog1.ShowDialog();
            string result = openFileDialog1.FileName;

            // FileName stays empty when the file dialog is cancelled, so nothing is added.
            if (result == "")
                return;

            // every selected file is added, not only the first
            foreach (string file in openFileDialog1.FileNames)
            {
                // add it to the shell data object for the copy/for the move
                // or delete or rename operation
                shellFileOperation1.SourceFiles.Add(file);

                // add it to the list box
                lstSource.Items.Add(file);
            }
        }

        //
        // destination folder, choosen
        //
        private void btnDestFolder_Click(object sender, RoutedEventArgs e)
        {
            // Show the FolderBrowserDialog.
            string result = BrowseFolder.GetPath("Choose a Destination folder");

            // An empty string means the folder dialog was cancelled or the folder has no path.
            if (result == "")
                return;            
                
                
            // Same trailing-backslash trim as for source folders, so both lists hold paths in one
            // form.
            if (result.EndsWith(@"\") && result != System.IO.Path.GetPathRoot(result))
            {
                result = result.TrimEnd(new char[] { '\\' });
            }
                
            // add it to the shell data object for the copy/for the move
            // or delete or rename operation
            shellFileOperation1.DestinationFiles.Add(result);

            // add it to the list box
            lstDestination.Items.Add(result);

        }


        //
        // The copy operation.
        //
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            // Perform the copy operation
            shellFileOperation1.Copy();

            // refresh the list boxes from the shell file operation file collections
            UpdateSourceAndDestinationList();

        }


        //
        // The move operation
        //
        private void btnMove_Click(object sender, RoutedEventArgs e)
        {
            // perform the move operation
            shellFileOperation1.Move();

            // refresh the list boxes from the shell file operation file collections
            UpdateSourceAndDestinationList();
        }


        //
        // Delete files
        //
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // perform the delete operation
            shellFileOperation1.Delete();

            // refresh the list boxes from the shell file operation file collections
            UpdateSourceAndDestinationList();
        }


        //
        // rename the first filename in the file list.
        //
        private void btnRename_Click(object sender, RoutedEventArgs e)
        {
            // With no source item there is nothing to rename, and Items[0] would throw.
            if (lstSource.Items.Count <= 0)
                return;

            // get the new file name based the first item in the list box; a name that a path
            // can't hold is refused with a message
            string newPath;
            try
            {
                newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(lstSource.Items[0].ToString()),
                            txtNewName.Text);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(ex.Message, "Rename", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // add the rename file (destination); the (source) file is already added
            shellFileOperation1.DestinationFiles.Add(newPath);

            // perform the rename operation
            shellFileOperation1.Rename();

            // refresh the list boxes from the shell file operation file collections
            UpdateSourceAndDestinationList();
        }


        //
        // change the progress dialog text
        //
        private void txtProgressDlg_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every keystroke, so the component always holds the box's current text.
            shellFileOperation1.ProgressDialogText = this.txtProgressDlg.Text;
        }


        //
        // Warn before items are deleted permanently
        //
        private void chkDeleteConformation_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked share this handler, so the current state is read here;
            // IsChecked is bool?, and a null state counts as unchecked.
            if (this.chkDeleteConformation.IsChecked == true)
                shellFileOperation1.Flags |= (LogicNP.ShellObjects.ShellFileOperationFlags.WantNukeWarning);
            else
                shellFileOperation1.Flags &= ~(LogicNP.ShellObjects.ShellFileOperationFlags.WantNukeWarning);
        }


        //
        // update the Source and Destination file list
        //        
        private void UpdateSourceAndDestinationList()
        {
            // Clearing first keeps repeated refreshes from duplicating entries. The lists then
            // mirror the component's collections, including the destination path that Rename adds
            // without touching the list box.
            lstSource.Items.Clear();
            lstDestination.Items.Clear();

            foreach( string f in shellFileOperation1.SourceFiles )
            {
                lstSource.Items.Add(f);
            }
            
            foreach( string d in shellFileOperation1.DestinationFiles )
            {
                lstDestination.Items.Add(d);
            }
        }


        //
        // Show or hide progress dialog
        //
        private void chkProgDlg_Checked(object sender, RoutedEventArgs e)
        {
            // The flag is inverted: checking the box clears Silent so the dialog shows, and
            // unchecking sets it.
            if (this.chkProgDlg.IsChecked == true)
                shellFileOperation1.Flags &= ~LogicNP.ShellObjects.ShellFileOperationFlags.Silent;
            else
                shellFileOperation1.Flags |= LogicNP.ShellObjects.ShellFileOperationFlags.Silent;
        }


        //
        // Initial program load
        //
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Delet confirmation dialog
            chkDeleteConformation.IsChecked = true;
            // Setting IsChecked raises the Checked handlers, so the component's flags are set from
            // these starting values.
            chkProgDlg.IsChecked = true;

            txtProgressDlg.Text = "Shell File Operation Demo";
            shellFileOperation1.ProgressDialogText = this.txtProgressDlg.Text;
        }

        
    }
}
