/*
 * Adds a "Go Up.." item to each fill, using an icon loaded from an embedded resource, and moves to
 * the parent folder when that item is double-clicked.
 */
using System;
using System.Windows;

// The line below should be added to use FileView for WPF
using LogicNP.FileViewControl;
using System.Drawing;

namespace Customization
{
	/// <summary>
	/// Interaction logic for wndCustomItems.xaml
	/// </summary>

	public partial class wndCustomItems : Window
	{
		private int upIconIndex;

		public wndCustomItems()
		{
			InitializeComponent();
		}



		private void fileView1_BeforeFill(object sender, EventArgs e)
		{
			// This runs before every fill, so the item is added again on each refresh or
			// navigation.
			fileView1.AddCustomItem("Go Up..", upIconIndex);
		}

		private void fileView1_ItemDblClick(object sender, LogicNP.FileViewControl.FileViewCancelEventArgs e)
		{
			// The match is on display text, so this string must equal the one added above.
			if (e.Item.DisplayName == "Go Up..")
				fileView1.GoUp();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			System.IO.Stream strmIcon = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Customization.up.ico");
			upIconIndex = fileView1.AddCustomIcon(new System.Drawing.Icon(strmIcon),
				 LogicNP.FileViewControl.FileViewImageLists.SmallImageList);
			strmIcon.Close();
			fileView1.RefreshView();
		}
	}
}
