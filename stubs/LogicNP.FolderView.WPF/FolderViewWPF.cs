// Stand-in for the vendor's folder tree (the real assembly can't be had): a WPF tree of the file
// system's folders from the drives down, filled with System.IO as a node is expanded.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LogicNP.FolderViewControl
{
    public class FolderViewEventArgs : EventArgs
    {
        public FolderViewEventArgs(FolderViewNode node)
        {
            Node = node;
        }

        public FolderViewNode Node { get; }
    }

    public class FolderViewNode
    {
        readonly FolderViewNode parent;
        readonly string name;
        internal readonly string FullPath;
        internal readonly TreeViewItem Item;
        readonly CheckBox checkBox;

        internal FolderViewNode(FolderViewNode parent, string name, string fullPath)
        {
            this.parent = parent;
            this.name = name;
            FullPath = fullPath;
            checkBox = new CheckBox { Content = name };
            Item = new TreeViewItem { Header = checkBox, Tag = this };
        }

        public bool Checked
        {
            get { return checkBox.IsChecked == true; }
            set { checkBox.IsChecked = value; }
        }

        internal CheckBox CheckBox
        {
            get { return checkBox; }
        }

        /// <summary>
        /// The names of the nodes from the root down to this one, joined by backslashes, e.g.
        /// "C:\Users\Public".
        /// </summary>
        public string GetTreePath()
        {
            return parent == null ? name : parent.GetTreePath() + "\\" + name;
        }
    }
}

namespace LogicNP.FolderViewControl.WPF
{
    public class FolderViewWPF : LogicNP.DesignTime.DesignTimeControl<FolderViewWPF>
    {
        readonly TreeView tree = new TreeView();

        public event EventHandler<FolderViewEventArgs> NodeAdd;
        public event EventHandler<FolderViewEventArgs> AfterCheck;

        public FolderViewWPF()
        {
            Content = tree;
            RefreshView();
        }

        /// <summary>
        /// Builds the tree anew from the drives, so that NodeAdd runs again for every node.
        /// </summary>
        public void RefreshView()
        {
            tree.Items.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
                Add(tree.Items, null, drive.Name.TrimEnd('\\', '/'), drive.Name);
        }

        void Add(ItemCollection items, FolderViewNode parent, string name, string path)
        {
            FolderViewNode node = new FolderViewNode(parent, name, path);
            node.CheckBox.Checked += (s, e) => Raise(AfterCheck, node);
            node.CheckBox.Unchecked += (s, e) => Raise(AfterCheck, node);
            // A placeholder child makes the node expandable; expanding it lists the folder.
            node.Item.Items.Add(new TreeViewItem());
            node.Item.Expanded += (s, e) =>
            {
                if (e.OriginalSource == node.Item)
                    Fill(node);
            };
            Raise(NodeAdd, node);
            items.Add(node.Item);
        }

        void Fill(FolderViewNode node)
        {
            if (node.Item.Items.Count != 1 || ((TreeViewItem)node.Item.Items[0]).Tag != null)
                return;
            node.Item.Items.Clear();
            try
            {
                foreach (DirectoryInfo d in new DirectoryInfo(node.FullPath).GetDirectories()
                    .Where(d => (d.Attributes & FileAttributes.Hidden) == 0))
                    Add(node.Item.Items, node, d.Name, d.FullName);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
            }
        }

        void Raise(EventHandler<FolderViewEventArgs> handler, FolderViewNode node)
        {
            if (handler != null)
                handler(this, new FolderViewEventArgs(node));
        }
    }
}
