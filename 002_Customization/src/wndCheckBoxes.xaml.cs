using System.Windows;

// The line below should be added to use FileView for WPF
using LogicNP.FileViewControl;

namespace Customization
{
	/// <summary>
	/// Interaction logic for wndCheckBoxes.xaml
	/// </summary>

	public partial class wndCheckBoxes : Window
	{
		public wndCheckBoxes()
		{
			InitializeComponent();
		}



		private void fileView1_AfterItemAdd(object sender, FileViewEventArgs e)
		{
			// Only folders lose the checkbox; every other item keeps the control's default.
			if ((e.Item.GetAttributes(ItemAttributes.Folder) & ItemAttributes.Folder) != 0)
				e.Item.ShowCheckBox = false;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Refills the list so the handler also applies to the items present on open.
			fileView1.RefreshView();
		}
	}
}
