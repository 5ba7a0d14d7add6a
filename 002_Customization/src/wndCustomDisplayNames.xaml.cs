using System.Windows;
using System.Windows.Controls;

// The line below should be added to use FileView for WPF
using LogicNP.FileViewControl;

namespace Customization
{
	/// <summary>
	/// Interaction logic for wndCustomDisplayNames.xaml
	/// </summary>

	public partial class wndCustomDisplayNames : Window
	{
		public wndCustomDisplayNames()
		{
			InitializeComponent();
		}



		private void fileView1_AfterItemAdd(object sender, FileViewEventArgs e)
		{
			// Only Text changes; DisplayName is left intact, so a folder "Docs" shows as "*Docs".
			if ((e.Item.GetAttributes(ItemAttributes.Folder) & ItemAttributes.Folder) != 0)
				e.Item.Text = "*" + e.Item.DisplayName;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Refills the list so existing folders get the prefix too.
			fileView1.RefreshView();
		}
	}
}
