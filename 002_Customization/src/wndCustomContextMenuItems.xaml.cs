/*
 * Alters the shell context menu that the file view is about to show, with one set of edits for the
 * background menu and another for the menu of a clicked item, and shows the caption of any
 * selected custom entry in a message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

// The line below should be added to use FileView for WPF
using LogicNP.FileViewControl;

namespace Customization
{
	/// <summary>
	/// Interaction logic for wndCustomContextMenuItems.xaml
	/// </summary>

	public partial class wndCustomContextMenuItems : Window
	{
		public wndCustomContextMenuItems()
		{
			InitializeComponent();
		}



		private void fileView1_PopupContextMenu(object sender, PopupContextMenuEventArgs e)
		{
			// On the background menu, only the thumbnail entry inside the View submenu is removed.
			if (e.BackgroundMenu)
			{
				ShellMenuItem item = e.ShellMenu.FindItem("view");
				if (item != null)
				{
					ShellMenuItem subItem = item.SubMenu.FindItem("Thumb");
					if (subItem != null)
						item.SubMenu.RemoveItem(subItem.Index);
				}
			}
			else
			{
				// Each lookup is null-checked, so an entry that is absent from the menu is
				// skipped.
				ShellMenuItem item = e.ShellMenu.FindItem("send to");
				if (item != null)
					e.ShellMenu.RemoveItem(item.Index);

				item = e.ShellMenu.FindItem("properties");
				if (item != null)
				{
					item.Checked = true;
					item.Caption = "My Properties";
				}

				item = e.ShellMenu.FindItem("copy");
				if (item != null)
					item.Enabled = false;

				item = e.ShellMenu.FindItem("cut");
				if (item != null)
					item.DefaultItem = true;

				e.ShellMenu.AddItem("Custom Menu Item 1");

				item = e.ShellMenu.FindItem("delete");
				if (item != null)
				{
					// The index is read once. Inserting after the item first leaves delete at its
					// index, so the second insert still lands before it: with delete at 5, the
					// after-item goes to 6, the before-item to 5, and delete moves to 6.
					int index = item.Index;
					e.ShellMenu.InsertItem("Custom Item after delete", index + 1);
					e.ShellMenu.InsertItem("Custom Item before delete", index);
				}

				item = e.ShellMenu.FindItem("rename");
				if (item != null)
				{
					ShellMenuItem newItem = e.ShellMenu.InsertItem("SubMenu", item.Index);
					newItem.HasSubMenu = true;
					newItem.SubMenu.AddItem("SubMenu Item 1");
					newItem.SubMenu.AddItem("SubMenu Item 2");
					newItem.SubMenu.AddItem("SubMenu Item 3");
				}
			}
		}

		private void fileView1_CustomContextMenuItemSelect(object sender, CustomContextMenuItemSelectEventArgs e)
		{
			MessageBox.Show("Custom context menu item selected.\nCaption = " + e.Caption);
		}
	}
}
