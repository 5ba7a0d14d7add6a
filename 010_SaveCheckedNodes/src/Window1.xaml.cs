/*
 * Keeps the set of checked folder tree paths for a folder tree view and saves it between runs in a
 * text file beside the executing assembly. Loading replaces the set from that file, one path per
 * line, and then refreshes the view. NodeAdd re-checks any node whose path is in the set, and
 * AfterCheck keeps the set in step with the user's ticks. Closing writes the set back unless
 * loading failed.
 */
namespace SaveCheckedNodes {
    using System;
    using System.Collections;
    using System.Windows;
    
    
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Keys are tree paths, and only their presence matters, since the stored value is always
        /// true.
        /// </summary>
        private System.Collections.Hashtable checkedNodes = new System.Collections.Hashtable();

        /// <summary>
        /// Set when the storage file could not be read, so that closing does not overwrite it.
        /// </summary>
        private bool keepStorageFile;

        public Window1()
        {
            this.InitializeComponent();
        }

        private void folderView1_NodeAdd(object sender, LogicNP.FolderViewControl.FolderViewEventArgs e)
        {
            string path = e.Node.GetTreePath();
            // The Hashtable indexer returns null for a missing key, so a node whose path is not in
            // the set is left as it is.
            object checkState = checkedNodes[path];
            if (checkState != null)
            {
                e.Node.Checked = true;
            }
        }

        private void folderView1_AfterCheck(object sender, LogicNP.FolderViewControl.FolderViewEventArgs e)
        {
            if (e.Node.Checked)
            {
                checkedNodes[e.Node.GetTreePath()] = true;
            }
            else
            {
                // Hashtable.Remove does nothing for a key that is absent, so unchecking a node
                // that was never recorded is harmless.
                checkedNodes.Remove(e.Node.GetTreePath());
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Read the checked state from the storage file
                string assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // For an assembly at C:\app\x.exe this gives C:\app\x.exe.sav.
                string file = assemblyPath + ".sav";
                if(System.IO.File.Exists(file))
                {
                    string[] paths = System.IO.File.ReadAllLines(file);
                    // Filling a separate table means a read that throws leaves the current set
                    // untouched.
                    System.Collections.Hashtable loaded = new System.Collections.Hashtable();
                    foreach (string path in paths)
                    {
                        // Blank lines are skipped, and a path repeated in the file collapses into
                        // one key.
                        if (path.Length > 0)
                        {
                            loaded[path] = true;
                        }
                    }
                    this.checkedNodes = loaded;
                }
                // The refresh comes after the swap, so any NodeAdd it raises is checked against
                // the loaded paths.
                this.folderView1.RefreshView();
            }
            catch(Exception ex)
            {
                // On a read failure, the earlier set stays in use and the file is left as it is.
                keepStorageFile = true;
                MessageBox.Show("The checked folders could not be read: " + ex.Message, this.Title);
                return;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (keepStorageFile)
                return;
            try
            {
                // Write the checked state to the storage file
                string assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string file = assemblyPath + ".sav";
                System.Collections.Generic.List<string> paths = new System.Collections.Generic.List<string>();
                // Hashtable key order is not defined, so the order of lines in the file can differ
                // between saves.
                foreach (object key in this.checkedNodes.Keys)
                {
                    paths.Add(key.ToString());
                }
                // WriteAllLines replaces the whole file, so an empty set leaves an empty file.
                System.IO.File.WriteAllLines(file, paths);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The checked folders could not be saved: " + ex.Message, this.Title);
            }
        }
    }
}
