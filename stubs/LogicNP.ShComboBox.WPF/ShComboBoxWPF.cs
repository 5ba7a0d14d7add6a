// Stand-in for the vendor's shell combo box (the real assembly can't be had): a WPF combo box of
// the way to the current folder, filled with System.IO. Overlay icons and the system image list
// are the Windows shell's: ShowOverlayIcon is kept, and IconIndex names one of three kinds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WpfComboBoxItem = System.Windows.Controls.ComboBoxItem;

namespace LogicNP.ShComboBoxControl
{
    public class ComboBoxItem
    {
        internal const int DriveIcon = 0, FolderIcon = 1, FileIcon = 2;
        readonly bool showFile;

        internal ComboBoxItem(string path, string displayName, int indent, int iconIndex, bool showFile)
        {
            Path = path;
            DisplayName = displayName;
            ItemIndent = indent;
            IconIndex = iconIndex;
            this.showFile = showFile;
        }

        public string Path { get; }
        public string DisplayName { get; }
        public int ItemIndent { get; }
        public int IconIndex { get; }
        public int ItemIndex { get; internal set; }
        public ComboBoxItem PreviousItem { get; internal set; }
        public ComboBoxItem NextItem { get; internal set; }

        /// <summary>
        /// How many items the folder holds, as the list would show them: its folders, and its files
        /// too when files are shown.
        /// </summary>
        public int Children
        {
            get
            {
                if (IconIndex == FileIcon)
                    return 0;
                try
                {
                    return ShComboBoxWPF.List(Path, showFile).Count();
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    return 0;
                }
            }
        }
    }

    public class ShComboBoxWPF : LogicNP.DesignTime.DesignTimeControl<ShComboBoxWPF>
    {
        // Height of one line of the open list.
        const double LineHeight = 20;
        readonly ComboBox comboBox = new ComboBox();
        readonly List<ComboBoxItem> items = new List<ComboBoxItem>();
        string currentFolder;
        bool filling;
        bool showFile;
        bool showFullPath;
        int dropDownLines = 8;

        public event EventHandler ListDropDown;
        public event EventHandler ListClosed;
        public event EventHandler SelectionChanged;
        public event EventHandler ItemSelected;

        public ShComboBoxWPF()
        {
            Content = comboBox;
            comboBox.MaxDropDownHeight = dropDownLines * LineHeight;
            comboBox.DropDownOpened += (s, e) => Raise(ListDropDown);
            comboBox.DropDownClosed += (s, e) => Raise(ListClosed);
            comboBox.SelectionChanged += ComboBox_SelectionChanged;
            string start = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            Fill(Directory.Exists(start) ? start : Directory.GetCurrentDirectory());
        }

        public bool ShowOverlayIcon { get; set; }

        public bool ShowFile
        {
            get { return showFile; }
            set { showFile = value; Fill(currentFolder); }
        }

        public bool ShowFullPath
        {
            get { return showFullPath; }
            set { showFullPath = value; Fill(currentFolder); }
        }

        public int DropDownLines
        {
            get { return dropDownLines; }
            set
            {
                dropDownLines = value;
                comboBox.MaxDropDownHeight = value * LineHeight;
            }
        }

        public int ItemsCount
        {
            get { return items.Count; }
        }

        public ComboBoxItem SelectedItem
        {
            get
            {
                WpfComboBoxItem selected = comboBox.SelectedItem as WpfComboBoxItem;
                return selected != null ? (ComboBoxItem)selected.Tag : null;
            }
        }

        /// <summary>
        /// Chooses the item at the index as the user would; an index with no item is refused.
        /// </summary>
        public void SelectItem(int index)
        {
            if (index < 0 || index >= comboBox.Items.Count)
                return;
            comboBox.SelectedIndex = index;
        }

        public void SetPath(string path)
        {
            if (!Directory.Exists(path))
                return;
            // Trailing separators are trimmed, except on a drive root ("C:\").
            string full = Path.GetFullPath(path);
            Fill(full == Path.GetPathRoot(full) ? full : full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        }

        public void GoUp()
        {
            DirectoryInfo parent = Directory.GetParent(currentFolder);
            if (parent != null)
                Fill(parent.FullName);
        }

        internal static IEnumerable<FileSystemInfo> List(string folder, bool withFiles)
        {
            DirectoryInfo directory = new DirectoryInfo(folder);
            IEnumerable<FileSystemInfo> entries = directory.GetDirectories();
            if (withFiles)
                entries = entries.Concat(directory.GetFiles());
            return entries.Where(entry => (entry.Attributes & FileAttributes.Hidden) == 0);
        }

        /// <summary>
        /// The drives; under the current folder's drive, the folders from its root down to the
        /// current folder, each one step deeper; under that, the current folder's children.
        /// </summary>
        void Fill(string folder)
        {
            string previous = SelectedItem != null ? SelectedItem.Path : null;
            currentFolder = folder;
            items.Clear();
            List<string> chain = new List<string>();
            for (DirectoryInfo d = new DirectoryInfo(folder); d != null; d = d.Parent)
                chain.Insert(0, d.FullName);
            ComboBoxItem current = null;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                Add(drive.Name, drive.Name, 0, ComboBoxItem.DriveIcon);
                if (!string.Equals(drive.Name, chain[0], StringComparison.OrdinalIgnoreCase))
                    continue;
                for (int i = 1; i < chain.Count; i++)
                    Add(chain[i], Path.GetFileName(chain[i]), i, ComboBoxItem.FolderIcon);
                current = items[items.Count - 1];
                try
                {
                    foreach (FileSystemInfo entry in List(folder, showFile))
                        Add(entry.FullName, entry.Name, chain.Count,
                            entry is DirectoryInfo ? ComboBoxItem.FolderIcon : ComboBoxItem.FileIcon);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                }
            }
            filling = true;
            comboBox.Items.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                ComboBoxItem item = items[i];
                item.ItemIndex = i;
                item.PreviousItem = i > 0 ? items[i - 1] : null;
                item.NextItem = i < items.Count - 1 ? items[i + 1] : null;
                comboBox.Items.Add(new WpfComboBoxItem
                {
                    Content = item.DisplayName,
                    Tag = item,
                    Height = LineHeight,
                    Padding = new Thickness(4 + 12 * item.ItemIndent, 0, 4, 0)
                });
            }
            comboBox.SelectedIndex = current != null ? current.ItemIndex : -1;
            filling = false;
            if (SelectedItem != null && SelectedItem.Path != previous)
                Raise(SelectionChanged);
        }

        void Add(string path, string name, int indent, int iconIndex)
        {
            items.Add(new ComboBoxItem(path, showFullPath ? path : name, indent, iconIndex, showFile));
        }

        /// <summary>
        /// A choice, by the user or by SelectItem; a folder becomes the current folder.
        /// </summary>
        void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = SelectedItem;
            if (filling || item == null)
                return;
            Raise(SelectionChanged);
            Raise(ItemSelected);
            if (item.IconIndex != ComboBoxItem.FileIcon && item.Path != currentFolder)
                Dispatcher.BeginInvoke(new Action(() => Fill(item.Path)));
        }

        void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
