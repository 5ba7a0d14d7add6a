// Stand-in for the vendor's file view control (the real assembly can't be had): a WPF list of a
// folder's items, filled with System.IO, in six layouts. The system image list, overlays and the
// shell's own context menu verbs are the Windows shell's: the control draws its own folder and file
// images, and its menus hold only the verbs it carries out. FlatScrollBar (the shell's look) and
// ShowSpecialFolders (its virtual folders) are kept, not acted on.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.VisualBasic.FileIO;

namespace LogicNP.FileViewControl
{
    public class FileViewWPF : LogicNP.DesignTime.DesignTimeControl<FileViewWPF>
    {
        static readonly string[] ViewCaptions = { "Large Icons", "Small Icons", "List", "Details", "Thumbnails", "Tiles" };
        static readonly string[] PictureExtensions = { ".bmp", ".gif", ".ico", ".jpeg", ".jpg", ".png", ".tif", ".tiff" };
        readonly ListView listView = new ListView { SelectionMode = SelectionMode.Extended };
        readonly Grid header = new Grid();
        readonly List<FileViewItem> items = new List<FileViewItem>();
        readonly List<ImageSource> images = new List<ImageSource> { FolderImage(), FileImage() };
        // The image list index of each overlay, by overlay number less one.
        readonly List<int> overlays = new List<int>();
        readonly List<string> columns = new List<string> { "Name", "Size", "Type", "Modified" };
        readonly List<double> columnWidths = new List<double> { 220, 80, 120, 140 };
        string currentFolder;
        string startingFolder;
        string filePattern = "*.*";
        ViewStyles viewStyle = ViewStyles.LargeIcons;
        bool showCheckBoxes, showGridLines, fullRowSelect = true, allowMultipleSelection = true;
        bool showFolders = true, showHiddenItems, showInfoTips = true;
        // Follows the current folder's changes on disk while AutoUpdate is on.
        readonly FileSystemWatcher watcher = new FileSystemWatcher();
        // 1 while a refresh that the watcher asked for waits to run.
        int refreshQueued;
        Point dragStart;
        // The item that the left button was pressed on, where a drag starts; null elsewhere.
        ListViewItem pressed;

        public event EventHandler BeforeFill;
        public event EventHandler<FileViewEventArgs> AfterItemAdd;
        public event EventHandler<FileViewCancelEventArgs> ItemDblClick;
        public event EventHandler<PopupContextMenuEventArgs> PopupContextMenu;
        public event EventHandler<CustomContextMenuItemSelectEventArgs> CustomContextMenuItemSelect;

        public FileViewWPF()
        {
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(listView);
            Content = panel;
            listView.AllowDrop = true;
            listView.PreviewMouseLeftButtonDown += (s, e) =>
            {
                dragStart = e.GetPosition(listView);
                pressed = ItemsControl.ContainerFromElement(listView, (DependencyObject)e.OriginalSource) as ListViewItem;
            };
            listView.PreviewMouseMove += ListView_PreviewMouseMove;
            listView.Drop += ListView_Drop;
            listView.KeyDown += ListView_KeyDown;
            listView.MouseRightButtonUp += ListView_MouseRightButtonUp;
            watcher.Created += Watcher_Changed;
            watcher.Deleted += Watcher_Changed;
            watcher.Changed += Watcher_Changed;
            watcher.Renamed += Watcher_Changed;
            Loaded += (s, e) =>
            {
                if (currentFolder == null)
                    RefreshView();
            };
            ApplyViewStyle();
        }

        public bool AllowDiveIntoFolders { get; set; } = true;
        public bool AllowFileExecution { get; set; } = true;
        public bool AllowItemRenaming { get; set; } = true;
        public bool AllowDragDrop { get; set; } = true;
        public bool DefaultKeyHandling { get; set; } = true;
        public bool ShowContextMenus { get; set; } = true;
        public bool TrackSelect { get; set; }
        public bool HotTracking { get; set; }
        public bool FlatScrollBar { get; set; }
        public bool ShowSpecialFolders { get; set; }

        public bool AutoUpdate
        {
            get { return watcher.EnableRaisingEvents; }
            set
            {
                watcher.Path = CurrentFolder;
                watcher.EnableRaisingEvents = value;
            }
        }

        public bool ShowGridLines { get { return showGridLines; } set { showGridLines = value; ShowItems(); } }
        public bool ShowCheckBoxes { get { return showCheckBoxes; } set { showCheckBoxes = value; ShowItems(); } }
        public bool FullRowSelect { get { return fullRowSelect; } set { fullRowSelect = value; ShowItems(); } }
        public bool ShowInfoTips { get { return showInfoTips; } set { showInfoTips = value; ShowItems(); } }
        public bool ShowFolders { get { return showFolders; } set { showFolders = value; RefreshView(); } }
        public bool ShowHiddenItems { get { return showHiddenItems; } set { showHiddenItems = value; RefreshView(); } }
        public string FilePattern { get { return filePattern; } set { filePattern = value; RefreshView(); } }

        public bool AllowMultipleSelection
        {
            get { return allowMultipleSelection; }
            set
            {
                allowMultipleSelection = value;
                listView.SelectionMode = value ? SelectionMode.Extended : SelectionMode.Single;
            }
        }

        public ViewStyles ViewStyle
        {
            get { return viewStyle; }
            set { viewStyle = value; ApplyViewStyle(); }
        }

        public string CurrentFolder
        {
            get { return currentFolder ?? Desktop; }
            set
            {
                // A folder that isn't there is not shown.
                if (!Directory.Exists(value))
                    return;
                currentFolder = Path.GetFullPath(value);
                watcher.Path = currentFolder;
                if (startingFolder == null)
                    startingFolder = currentFolder;
                RefreshView();
            }
        }

        /// <summary>
        /// The handle of the window that holds the control, made if not yet made.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                Window window = Window.GetWindow(this);
                return window != null ? new WindowInteropHelper(window).EnsureHandle() : IntPtr.Zero;
            }
        }

        static string Desktop
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); }
        }

        public void GoUp()
        {
            DirectoryInfo parent = Directory.GetParent(CurrentFolder);
            if (parent != null)
                CurrentFolder = parent.FullName;
        }

        public void ResetToDesktop()
        {
            CurrentFolder = Desktop;
        }

        public void ResetToStartingFolder()
        {
            CurrentFolder = startingFolder ?? Desktop;
        }

        /// <summary>
        /// Lets the user pick the folder to show, starting from the current one.
        /// </summary>
        public void SelectCurrentFolder()
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = CurrentFolder;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    CurrentFolder = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Makes "New Folder" (or "New Folder (2)", ...) in the current folder and selects it; with
        /// edit, its name is opened for renaming.
        /// </summary>
        public void CreateNewFolder(bool edit)
        {
            string path = Path.Combine(CurrentFolder, "New Folder");
            for (int n = 2; Directory.Exists(path) || File.Exists(path); n++)
                path = Path.Combine(CurrentFolder, "New Folder (" + n + ")");
            OnDisk(() => Directory.CreateDirectory(path));
            FileViewItem item = items.FirstOrDefault(i => i.Info != null && i.Info.FullName == path);
            if (item == null)
                return;
            listView.SelectedItem = Container(item);
            if (edit)
                BeginRename(item);
        }

        /// <summary>
        /// Puts an item at the top of the list; called from BeforeFill.
        /// </summary>
        public void AddCustomItem(string text, int iconIndex)
        {
            items.Add(new FileViewItem(null, text, iconIndex));
        }

        /// <summary>
        /// Adds the icon to the control's image list and returns its index.
        /// </summary>
        public int AddCustomIcon(System.Drawing.Icon icon, FileViewImageLists imageList)
        {
            BitmapSource source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            source.Freeze();
            images.Add(source);
            return images.Count - 1;
        }

        /// <summary>
        /// Makes the image at the index an overlay; an item's OverlayIconIndex takes the value
        /// returned.
        /// </summary>
        public int SetOverlayIcon(int index, FileViewImageLists imageList)
        {
            overlays.Add(index);
            return overlays.Count;
        }

        /// <summary>
        /// Adds a column, shown in the Details view, and returns the number that an item's
        /// SetCustomColumnText takes.
        /// </summary>
        public int AddCustomColumn(string caption, double width)
        {
            columns.Add(caption);
            columnWidths.Add(width);
            ShowItems();
            return columns.Count - 1;
        }

        /// <summary>
        /// Fills the list again: BeforeFill, the custom items it adds, the folders and the files
        /// matching FilePattern, AfterItemAdd for each.
        /// </summary>
        public void RefreshView()
        {
            if (currentFolder == null)
            {
                CurrentFolder = Desktop;
                return;
            }
            items.Clear();
            if (BeforeFill != null)
                BeforeFill(this, EventArgs.Empty);
            DirectoryInfo folder = new DirectoryInfo(currentFolder);
            List<FileSystemInfo> entries = new List<FileSystemInfo>();
            // A file that more than one pattern matches is listed once.
            HashSet<string> listed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                if (showFolders)
                    entries.AddRange(folder.GetDirectories());
                foreach (string pattern in filePattern.Split(';'))
                    entries.AddRange(folder.GetFiles(pattern.Trim()).Where(f => listed.Add(f.FullName)));
            }
            // A pattern that a path can't hold matches nothing.
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
            }
            foreach (FileSystemInfo entry in entries)
                if (showHiddenItems || (entry.Attributes & FileAttributes.Hidden) == 0)
                    items.Add(new FileViewItem(entry, entry.Name, entry is DirectoryInfo ? FileViewItem.FolderIcon : FileViewItem.FileIcon));
            foreach (FileViewItem item in items)
                if (AfterItemAdd != null)
                    AfterItemAdd(this, new FileViewEventArgs(item));
            ShowItems();
        }

        void ApplyViewStyle()
        {
            bool vertical = viewStyle == ViewStyles.List;
            FrameworkElementFactory panel = new FrameworkElementFactory(viewStyle == ViewStyles.Details ? typeof(StackPanel) : typeof(WrapPanel));
            if (viewStyle != ViewStyles.Details)
                panel.SetValue(WrapPanel.OrientationProperty, vertical ? Orientation.Vertical : Orientation.Horizontal);
            listView.ItemsPanel = new ItemsPanelTemplate(panel);
            ScrollViewer.SetHorizontalScrollBarVisibility(listView, vertical || viewStyle == ViewStyles.Details ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled);
            ScrollViewer.SetVerticalScrollBarVisibility(listView, vertical ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto);
            ShowItems();
        }

        /// <summary>
        /// Lays the items out in the present view style.
        /// </summary>
        void ShowItems()
        {
            header.Children.Clear();
            header.ColumnDefinitions.Clear();
            if (viewStyle == ViewStyles.Details)
                FillRow(header, columns.Select(c => (UIElement)new TextBlock { Text = c, FontWeight = FontWeights.Bold, Margin = new Thickness(4, 2, 4, 2) }).ToList());
            listView.Items.Clear();
            foreach (FileViewItem item in items)
            {
                ListViewItem container = new ListViewItem { Content = Layout(item), Tag = item };
                if (showInfoTips && item.Info != null)
                    container.ToolTip = item.Info.FullName + "\n" + TypeText(item) + "\n" + item.Info.LastWriteTime;
                container.MouseDoubleClick += (s, e) => Open(item);
                container.MouseEnter += (s, e) =>
                {
                    if (TrackSelect)
                        listView.SelectedItem = container;
                    if (HotTracking)
                        container.Foreground = Brushes.Blue;
                };
                container.MouseLeave += (s, e) => container.ClearValue(ForegroundProperty);
                container.PreviewMouseLeftButtonDown += (s, e) =>
                {
                    // Without full-row select a Details row is picked by its name only.
                    if (viewStyle == ViewStyles.Details && !fullRowSelect && e.GetPosition(container).X > columnWidths[0])
                        e.Handled = true;
                };
                listView.Items.Add(container);
            }
        }

        ListViewItem Container(FileViewItem item)
        {
            return listView.Items.Cast<ListViewItem>().First(c => c.Tag == item);
        }

        UIElement Layout(FileViewItem item)
        {
            TextBlock name = new TextBlock { Text = item.Text, Margin = new Thickness(4, 0, 4, 0), VerticalAlignment = VerticalAlignment.Center };
            switch (viewStyle)
            {
                case ViewStyles.LargeIcons:
                    name.TextAlignment = TextAlignment.Center;
                    name.TextWrapping = TextWrapping.Wrap;
                    return Panel(Orientation.Vertical, 90, Icon(item, 32), name);
                case ViewStyles.Thumbnails:
                    name.TextAlignment = TextAlignment.Center;
                    return Panel(Orientation.Vertical, 110, Thumbnail(item), name);
                case ViewStyles.Tiles:
                    StackPanel lines = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
                    lines.Children.Add(name);
                    lines.Children.Add(new TextBlock { Text = TypeText(item), Foreground = Brushes.Gray, Margin = name.Margin });
                    lines.Children.Add(new TextBlock { Text = SizeText(item), Foreground = Brushes.Gray, Margin = name.Margin });
                    return Panel(Orientation.Horizontal, 240, Icon(item, 48), lines);
                case ViewStyles.Details:
                    Grid row = new Grid();
                    List<UIElement> cells = new List<UIElement> { Panel(Orientation.Horizontal, double.NaN, Icon(item, 16), name) };
                    cells.Add(new TextBlock { Text = SizeText(item), TextAlignment = TextAlignment.Right });
                    cells.Add(new TextBlock { Text = TypeText(item) });
                    cells.Add(new TextBlock { Text = item.Info != null ? item.Info.LastWriteTime.ToString() : "" });
                    for (int c = 4; c < columns.Count; c++)
                    {
                        string text;
                        cells.Add(new TextBlock { Text = item.ColumnTexts.TryGetValue(c, out text) ? text : "" });
                    }
                    FillRow(row, cells);
                    row.ShowGridLines = showGridLines;
                    return row;
                default:
                    return Panel(Orientation.Horizontal, viewStyle == ViewStyles.List ? 200 : 160, Icon(item, 16), name);
            }
        }

        void FillRow(Grid row, List<UIElement> cells)
        {
            for (int c = 0; c < cells.Count; c++)
            {
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(columnWidths[c]) });
                Grid.SetColumn(cells[c], c);
                row.Children.Add(cells[c]);
            }
        }

        StackPanel Panel(Orientation orientation, double width, params UIElement[] children)
        {
            StackPanel panel = new StackPanel { Orientation = orientation, Width = width, Margin = new Thickness(2) };
            foreach (UIElement child in children)
                panel.Children.Add(child);
            return panel;
        }

        /// <summary>
        /// The item's image from the control's image list, with its overlay at the bottom left,
        /// after its check box when check boxes are shown.
        /// </summary>
        UIElement Icon(FileViewItem item, double size)
        {
            Grid icon = new Grid { Width = size, Height = size, HorizontalAlignment = HorizontalAlignment.Center };
            icon.Children.Add(new Image { Source = ImageAt(item.IconIndex) });
            int overlay = (int)item.OverlayIconIndex - 1;
            if (overlay >= 0 && overlay < overlays.Count)
                icon.Children.Add(new Image
                {
                    Source = ImageAt(overlays[overlay]), Width = size / 2, Height = size / 2,
                    HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Bottom
                });
            if (!showCheckBoxes || !item.ShowCheckBox)
                return icon;
            StackPanel withCheckBox = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            CheckBox checkBox = new CheckBox { VerticalAlignment = VerticalAlignment.Center, IsChecked = item.Checked };
            checkBox.Click += (s, e) => item.Checked = checkBox.IsChecked == true;
            withCheckBox.Children.Add(checkBox);
            withCheckBox.Children.Add(icon);
            return withCheckBox;
        }

        ImageSource ImageAt(int index)
        {
            return index >= 0 && index < images.Count ? images[index] : null;
        }

        UIElement Thumbnail(FileViewItem item)
        {
            if (item.Info is FileInfo && PictureExtensions.Contains(item.Info.Extension.ToLowerInvariant()))
            {
                try
                {
                    BitmapImage picture = new BitmapImage();
                    picture.BeginInit();
                    picture.UriSource = new Uri(item.Info.FullName);
                    picture.DecodePixelWidth = 96;
                    picture.CacheOption = BitmapCacheOption.OnLoad;
                    picture.EndInit();
                    return new Image { Source = picture, Width = 96, Height = 96 };
                }
                catch (Exception e) when (e is IOException || e is NotSupportedException || e is UnauthorizedAccessException)
                {
                }
            }
            return new Border { Width = 96, Height = 96, Child = Icon(item, 64) };
        }

        static string TypeText(FileViewItem item)
        {
            if (item.Info == null)
                return "";
            return item.IsFolder ? "File Folder" : item.Info.Extension.TrimStart('.').ToUpperInvariant() + " File";
        }

        static string SizeText(FileViewItem item)
        {
            FileInfo file = item.Info as FileInfo;
            return file != null ? Math.Ceiling(file.Length / 1024.0).ToString("N0") + " KB" : "";
        }

        /// <summary>
        /// A double-click, or Enter: ItemDblClick first, then, unless cancelled, a folder is entered
        /// or a file is started, as the settings allow.
        /// </summary>
        void Open(FileViewItem item)
        {
            FileViewCancelEventArgs e = new FileViewCancelEventArgs(item);
            if (ItemDblClick != null)
                ItemDblClick(this, e);
            if (e.Cancel || item.Info == null)
                return;
            if (item.IsFolder && AllowDiveIntoFolders)
                CurrentFolder = item.Info.FullName;
            else if (!item.IsFolder && AllowFileExecution)
                Process.Start(new ProcessStartInfo(item.Info.FullName) { UseShellExecute = true });
        }

        List<FileViewItem> Selected()
        {
            return listView.SelectedItems.Cast<ListViewItem>().Select(c => (FileViewItem)c.Tag).Where(i => i.Info != null).ToList();
        }

        void ListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (!DefaultKeyHandling)
                return;
            List<FileViewItem> selected = Selected();
            if (e.Key == Key.Enter && listView.SelectedItem != null)
                Open((FileViewItem)((ListViewItem)listView.SelectedItem).Tag);
            else if (e.Key == Key.Back)
                GoUp();
            else if (e.Key == Key.F5)
                RefreshView();
            else if (e.Key == Key.Delete && selected.Count > 0)
                Delete(selected);
            else if (e.Key == Key.F2 && selected.Count == 1 && AllowItemRenaming)
                BeginRename(selected[0]);
            else
                return;
            e.Handled = true;
        }

        void ListView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Vector moved = e.GetPosition(listView) - dragStart;
            if (pressed == null || !AllowDragDrop || e.LeftButton != MouseButtonState.Pressed ||
                Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            List<FileViewItem> selected = Selected();
            if (selected.Count > 0)
                DragDrop.DoDragDrop(listView, new DataObject(DataFormats.FileDrop, selected.Select(i => i.Info.FullName).ToArray()),
                    DragDropEffects.Copy);
        }

        void ListView_Drop(object sender, DragEventArgs e)
        {
            if (AllowDragDrop && e.Data.GetDataPresent(DataFormats.FileDrop))
                CopyHere((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        /// <summary>
        /// Copies the files and folders into the current folder.
        /// </summary>
        void CopyHere(IEnumerable<string> paths)
        {
            OnDisk(() =>
            {
                foreach (string path in paths)
                {
                    string target = Path.Combine(CurrentFolder, Path.GetFileName(path));
                    if (string.Equals(path, target, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (Directory.Exists(path))
                        FileSystem.CopyDirectory(path, target);
                    else
                        FileSystem.CopyFile(path, target);
                }
            });
        }

        void Delete(List<FileViewItem> selected)
        {
            if (MessageBox.Show("Are you sure you want to delete these " + selected.Count + " item(s)?", "Confirm Delete",
                MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return;
            OnDisk(() =>
            {
                foreach (FileViewItem item in selected)
                {
                    if (item.IsFolder)
                        Directory.Delete(item.Info.FullName, true);
                    else
                        File.Delete(item.Info.FullName);
                }
            });
        }

        /// <summary>
        /// Swaps the item's name for a text box; Enter or leaving it renames the item on disk, Escape
        /// gives up.
        /// </summary>
        void BeginRename(FileViewItem item)
        {
            ListViewItem container = Container(item);
            TextBox box = new TextBox { Text = item.DisplayName };
            object shown = container.Content;
            container.Content = box;
            bool done = false;
            Action<bool> end = commit =>
            {
                if (done)
                    return;
                done = true;
                container.Content = shown;
                if (commit && box.Text.Length > 0 && box.Text != item.DisplayName)
                    OnDisk(() =>
                    {
                        string target = Path.Combine(Path.GetDirectoryName(item.Info.FullName), box.Text);
                        if (item.IsFolder)
                            Directory.Move(item.Info.FullName, target);
                        else
                            File.Move(item.Info.FullName, target);
                    });
            };
            box.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter || e.Key == Key.Escape)
                {
                    end(e.Key == Key.Enter);
                    e.Handled = true;
                }
            };
            box.LostKeyboardFocus += (s, e) => end(true);
            box.Loaded += (s, e) => { box.Focus(); box.SelectAll(); };
        }

        /// <summary>
        /// Changes the disk, then shows the folder anew; a failure, or a name that a path can't
        /// hold, is told to the user, as the shell would.
        /// </summary>
        void OnDisk(Action change)
        {
            try
            {
                change();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                MessageBox.Show(e.Message, "File View", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            RefreshView();
        }

        /// <summary>
        /// The menu of the items under the mouse, or of the background: PopupContextMenu may change
        /// it, then it is shown.
        /// </summary>
        void ListView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!ShowContextMenus)
                return;
            ListViewItem under = ItemsControl.ContainerFromElement(listView, (DependencyObject)e.OriginalSource) as ListViewItem;
            if (under != null && !under.IsSelected)
                listView.SelectedItem = under;
            List<FileViewItem> selected = under != null ? Selected() : new List<FileViewItem>();
            bool background = selected.Count == 0;
            ShellMenu menu = background ? BackgroundMenu() : ItemMenu(selected);
            if (PopupContextMenu != null)
                PopupContextMenu(this, new PopupContextMenuEventArgs(background, menu));
            ContextMenu contextMenu = new ContextMenu { PlacementTarget = listView };
            menu.Fill(contextMenu.Items, item =>
            {
                if (CustomContextMenuItemSelect != null)
                    CustomContextMenuItemSelect(this, new CustomContextMenuItemSelectEventArgs(item.Caption));
            });
            contextMenu.IsOpen = true;
            e.Handled = true;
        }

        ShellMenu BackgroundMenu()
        {
            ShellMenu menu = new ShellMenu();
            ShellMenuItem view = menu.AddVerb("View", null);
            view.HasSubMenu = true;
            for (int i = 0; i < ViewCaptions.Length; i++)
            {
                ViewStyles style = (ViewStyles)i;
                view.SubMenu.AddVerb(ViewCaptions[i], () => ViewStyle = style).Checked = style == viewStyle;
            }
            return menu;
        }

        ShellMenu ItemMenu(List<FileViewItem> selected)
        {
            ShellMenu menu = new ShellMenu();
            menu.AddVerb("Open", () => Open(selected[0])).DefaultItem = true;
            menu.AddVerb("Cut", () => ToClipboard(selected, DragDropEffects.Move));
            menu.AddVerb("Copy", () => ToClipboard(selected, DragDropEffects.Copy));
            menu.AddVerb("Delete", () => Delete(selected));
            menu.AddVerb("Rename", () => BeginRename(selected[0])).Enabled = AllowItemRenaming && selected.Count == 1;
            menu.AddVerb("Properties", () =>
            {
                FileSystemInfo info = selected[0].Info;
                MessageBox.Show(info.FullName + "\nType: " + TypeText(selected[0]) + "\nSize: " + SizeText(selected[0]) +
                    "\nModified: " + info.LastWriteTime + "\nAttributes: " + info.Attributes, "Properties");
            });
            return menu;
        }

        /// <summary>
        /// AutoUpdate: a change in the current folder, on the watcher's thread, refreshes the view on
        /// the control's own; the changes that come before that refresh runs are shown by it too.
        /// </summary>
        void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (Interlocked.Exchange(ref refreshQueued, 1) == 0)
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    Interlocked.Exchange(ref refreshQueued, 0);
                    RefreshView();
                }), DispatcherPriority.Background);
        }

        static void ToClipboard(List<FileViewItem> selected, DragDropEffects effect)
        {
            StringCollection files = new StringCollection();
            files.AddRange(selected.Select(i => i.Info.FullName).ToArray());
            DataObject data = new DataObject();
            data.SetFileDropList(files);
            data.SetData("Preferred DropEffect", new MemoryStream(BitConverter.GetBytes((int)effect)));
            Clipboard.SetDataObject(data, true);
        }

        static ImageSource FolderImage()
        {
            return Drawn(Brushes.Goldenrod, Geometry.Parse("M1,4 L6,4 L7,5 L15,5 L15,14 L1,14 Z"));
        }

        static ImageSource FileImage()
        {
            return Drawn(Brushes.White, Geometry.Parse("M3,1 L10,1 L13,4 L13,15 L3,15 Z"));
        }

        static ImageSource Drawn(Brush fill, Geometry shape)
        {
            DrawingImage image = new DrawingImage(new GeometryDrawing(fill, new Pen(Brushes.DimGray, 1), shape));
            image.Freeze();
            return image;
        }
    }
}
