/*
 * Loads two embedded icons into the file view's small image list when the window loads, and
 * registers the second one as an overlay. Then, as items are added, it assigns both to each item
 * whose display name ends in "txt".
 */
using System;
using System.Windows;

// The line below should be added to use FileView for WPF
using LogicNP.FileViewControl;
using System.Drawing;

namespace Customization
{
	/// <summary>
	/// Interaction logic for wndCustomIcons.xaml
	/// </summary>

	public partial class wndCustomIcons : Window
	{
		private int customIconIndex;
		private int customOverlayIconIndex;

		public wndCustomIcons()
		{
			InitializeComponent();
			System.IntPtr ptr = fileView1.Handle;
		}



		private void fileView1_AfterItemAdd(object sender, LogicNP.FileViewControl.FileViewEventArgs e)
		{
			// The test ignores case and only checks the name's ending, so a name ending in txt
			// matches whether or not it has a dot.
			if (e.Item.DisplayName.ToLower().EndsWith("txt"))
			{
				e.Item.IconIndex  = customIconIndex;
				e.Item.OverlayIconIndex = (OverlayIcons)customOverlayIconIndex;
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			System.IO.Stream strmIcon = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Customization.txt.ico");
			customIconIndex = fileView1.AddCustomIcon(new System.Drawing.Icon(strmIcon),
				LogicNP.FileViewControl.FileViewImageLists.SmallImageList);
			strmIcon.Close();

			strmIcon = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Customization.slow.ico");
			customOverlayIconIndex = fileView1.AddCustomIcon(new System.Drawing.Icon(strmIcon),
				LogicNP.FileViewControl.FileViewImageLists.SmallImageList);
			strmIcon.Close();

			// The overlay index returned by SetOverlayIcon replaces the image-list index, and this
			// is the value later cast to OverlayIcons.
			customOverlayIconIndex = fileView1.SetOverlayIcon(customOverlayIconIndex,
				LogicNP.FileViewControl.FileViewImageLists.SmallImageList);

			// The refresh runs after both indexes are set, so AfterItemAdd uses the loaded values.
			fileView1.RefreshView();
		}
	}
}
