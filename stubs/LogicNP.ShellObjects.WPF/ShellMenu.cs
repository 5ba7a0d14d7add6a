// Stand-in for the vendor's shell menu types (the real assembly can't be had): a program fills a
// ShellMenu on a ContextMenuPopup event; the stand-in shows it as a WPF context menu at the mouse.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LogicNP.ShellObjects
{
    public class ShellMenuItem
    {
        ShellMenu subMenu;

        internal ShellMenuItem(string caption, int commandID)
        {
            Caption = caption;
            CommandID = commandID;
        }

        public string Caption { get; }
        public int CommandID { get; }
        public bool Separator { get; set; }
        public bool Checked { get; set; }
        public bool HasSubMenu { get; set; }

        public ShellMenu SubMenu
        {
            get { return subMenu ?? (subMenu = new ShellMenu()); }
        }
    }

    public class ShellMenu
    {
        static int nextCommandID = 1;
        readonly List<ShellMenuItem> items = new List<ShellMenuItem>();

        public ShellMenuItem AddItem(string caption)
        {
            ShellMenuItem item = new ShellMenuItem(caption, nextCommandID++);
            items.Add(item);
            return item;
        }

        /// <summary>
        /// Opens the menu at the mouse; choosing an item calls back with it.
        /// </summary>
        internal void Show(Action<ShellMenuItem> select)
        {
            ContextMenu menu = new ContextMenu { Placement = PlacementMode.MousePoint };
            Fill(menu.Items, select);
            menu.IsOpen = true;
        }

        void Fill(ItemCollection target, Action<ShellMenuItem> select)
        {
            foreach (ShellMenuItem item in items)
            {
                if (item.Separator)
                {
                    target.Add(new Separator());
                    continue;
                }
                MenuItem menuItem = new MenuItem { Header = item.Caption, IsChecked = item.Checked };
                if (item.HasSubMenu)
                    item.SubMenu.Fill(menuItem.Items, select);
                else
                    menuItem.Click += (s, e) => select(item);
                target.Add(menuItem);
            }
        }
    }

    public class ContextMenuEventArgs : EventArgs
    {
        public ContextMenuEventArgs(ShellMenu menu)
        {
            Menu = menu;
        }

        public ShellMenu Menu { get; }
    }

    public class ContextMenuItemEventArgs : EventArgs
    {
        public ContextMenuItemEventArgs(ShellMenuItem item)
        {
            CommandID = item.CommandID;
            CommandText = item.Caption;
        }

        public int CommandID { get; }
        public string CommandText { get; }
    }
}
