// Stand-in for the vendor's file view items, their events and settings (the real assembly can't be
// had). Overlays and the system image list are the Windows shell's: the control keeps an image
// list of its own, whose first two images are a folder and a file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace LogicNP.FileViewControl
{
    /// <summary>
    /// The six view styles, in the order that the file view starter lists them.
    /// </summary>
    public enum ViewStyles
    {
        LargeIcons,
        SmallIcons,
        List,
        Details,
        Thumbnails,
        Tiles
    }

    [Flags]
    public enum ItemAttributes
    {
        Folder = 0x20000000
    }

    /// <summary>
    /// An overlay that SetOverlayIcon made; None draws none.
    /// </summary>
    public enum OverlayIcons
    {
        None = 0
    }

    public enum FileViewImageLists
    {
        SmallImageList
    }

    public class FileViewItem
    {
        internal const int FolderIcon = 0, FileIcon = 1;
        internal readonly FileSystemInfo Info;
        internal readonly Dictionary<int, string> ColumnTexts = new Dictionary<int, string>();
        string text;

        internal FileViewItem(FileSystemInfo info, string displayName, int iconIndex)
        {
            Info = info;
            DisplayName = displayName;
            IconIndex = iconIndex;
            ShowCheckBox = true;
        }

        public string DisplayName { get; }

        /// <summary>
        /// What the list shows: the display name unless changed.
        /// </summary>
        public string Text
        {
            get { return text ?? DisplayName; }
            set { text = value; }
        }

        public bool ShowCheckBox { get; set; }
        internal bool Checked;
        public int IconIndex { get; set; }
        public OverlayIcons OverlayIconIndex { get; set; }

        internal bool IsFolder
        {
            get { return Info is DirectoryInfo; }
        }

        /// <summary>
        /// The item's attributes within the mask.
        /// </summary>
        public ItemAttributes GetAttributes(ItemAttributes mask)
        {
            return (IsFolder ? ItemAttributes.Folder : 0) & mask;
        }

        /// <summary>
        /// Fills the item's cell of a column that AddCustomColumn made.
        /// </summary>
        public void SetCustomColumnText(int column, string value)
        {
            ColumnTexts[column] = value;
        }
    }

    public class FileViewEventArgs : EventArgs
    {
        public FileViewEventArgs(FileViewItem item)
        {
            Item = item;
        }

        public FileViewItem Item { get; }
    }

    public class FileViewCancelEventArgs : CancelEventArgs
    {
        public FileViewCancelEventArgs(FileViewItem item)
        {
            Item = item;
        }

        public FileViewItem Item { get; }
    }

    public class PopupContextMenuEventArgs : EventArgs
    {
        public PopupContextMenuEventArgs(bool backgroundMenu, ShellMenu shellMenu)
        {
            BackgroundMenu = backgroundMenu;
            ShellMenu = shellMenu;
        }

        public bool BackgroundMenu { get; }
        public ShellMenu ShellMenu { get; }
    }

    public class CustomContextMenuItemSelectEventArgs : EventArgs
    {
        public CustomContextMenuItemSelectEventArgs(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; }
    }
}
