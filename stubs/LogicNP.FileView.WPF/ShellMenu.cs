// Stand-in for the vendor's shell context menu types (the real assembly can't be had). The shell's
// own verbs are the Windows shell's: the menus hold only verbs that the file view carries out.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LogicNP.FileViewControl
{
    public class ShellMenuItem
    {
        // What the item does; null for an item that the program added.
        internal readonly Action Verb;
        internal ShellMenu Owner;
        ShellMenu subMenu;
        bool defaultItem;

        internal ShellMenuItem(string caption, Action verb)
        {
            Caption = caption;
            Verb = verb;
            Enabled = true;
        }

        public string Caption { get; set; }
        public bool Checked { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// A menu has one default item: setting it clears it on the others.
        /// </summary>
        public bool DefaultItem
        {
            get { return defaultItem; }
            set
            {
                if (value)
                    Owner.Items.ForEach(other => other.defaultItem = false);
                defaultItem = value;
            }
        }

        public bool HasSubMenu
        {
            get { return subMenu != null; }
            set { subMenu = value ? subMenu ?? new ShellMenu() : null; }
        }

        public ShellMenu SubMenu
        {
            get { return subMenu; }
        }

        public int Index
        {
            get { return Owner.Items.IndexOf(this); }
        }
    }

    public class ShellMenu
    {
        internal readonly List<ShellMenuItem> Items = new List<ShellMenuItem>();

        /// <summary>
        /// The first item whose caption starts with the text, case-insensitively: "Thumb" finds
        /// "Thumbnails".
        /// </summary>
        public ShellMenuItem FindItem(string text)
        {
            return Items.Find(item => item.Caption.StartsWith(text, StringComparison.OrdinalIgnoreCase));
        }

        public ShellMenuItem AddItem(string text)
        {
            return InsertItem(text, Items.Count);
        }

        public ShellMenuItem InsertItem(string text, int index)
        {
            return Insert(new ShellMenuItem(text, null), index);
        }

        public void RemoveItem(int index)
        {
            Items.RemoveAt(index);
        }

        internal ShellMenuItem Insert(ShellMenuItem item, int index)
        {
            item.Owner = this;
            Items.Insert(index, item);
            return item;
        }

        internal ShellMenuItem AddVerb(string caption, Action verb)
        {
            return Insert(new ShellMenuItem(caption, verb), Items.Count);
        }

        /// <summary>
        /// The WPF menu items of this menu; choosing one that the program added calls custom.
        /// </summary>
        internal void Fill(ItemCollection target, Action<ShellMenuItem> custom)
        {
            foreach (ShellMenuItem item in Items)
            {
                MenuItem menuItem = new MenuItem
                {
                    Header = item.Caption,
                    IsChecked = item.Checked,
                    IsEnabled = item.Enabled,
                    FontWeight = item.DefaultItem ? FontWeights.Bold : FontWeights.Normal
                };
                if (item.HasSubMenu)
                    item.SubMenu.Fill(menuItem.Items, custom);
                else
                    menuItem.Click += (s, e) =>
                    {
                        if (item.Verb != null)
                            item.Verb();
                        else
                            custom(item);
                    };
                target.Add(menuItem);
            }
        }
    }
}
