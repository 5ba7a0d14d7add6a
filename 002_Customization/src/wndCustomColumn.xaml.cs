using System.Windows;

// The line below should be added to use the file view
using LogicNP.FileViewControl;

namespace Customization
{
	/// <summary>
	/// Interaction logic for wndCustomColumn.xaml
	/// </summary>

	public partial class wndCustomColumn : Window
	{
		private int customColumnIndex;

		public wndCustomColumn()
		{
			InitializeComponent();
		}



		private void fileView1_AfterItemAdd(object sender, FileViewEventArgs e)
		{
			// Fills the custom column of every item, e.g. 9 for "notes.txt".
			e.Item.SetCustomColumnText(customColumnIndex, e.Item.DisplayName.Length.ToString());
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Columns are shown in the Details view.
			fileView1.ViewStyle = ViewStyles.Details;
			customColumnIndex = fileView1.AddCustomColumn("Name Length", 100);
			// Refills the list so every item gets its value in the new column.
			fileView1.RefreshView();
		}
	}
}
