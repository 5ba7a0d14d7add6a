/*
 * Main window that works as a launcher: each button's click handler creates a new instance of one
 * customization window and shows it modally, so the main window waits until that window closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Customization
{
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>

	public partial class Window1 : Window
	{
		public Window1()
		{
			InitializeComponent();
		}



		private void btnDisplayName_Click(object sender, RoutedEventArgs e)
		{
			// A fresh window is built on every click, so nothing carries over between openings.
			wndCustomDisplayNames wnd = new wndCustomDisplayNames();
			wnd.ShowDialog();
		}

		private void btnColumns_Click(object sender, RoutedEventArgs e)
		{
			wndCustomColumn wnd = new wndCustomColumn();
			wnd.ShowDialog();
		}

		private void btnItems_Click(object sender, RoutedEventArgs e)
		{
			wndCustomItems wnd = new wndCustomItems();
			wnd.ShowDialog();
		}

		private void btnContextMenu_Click(object sender, RoutedEventArgs e)
		{
			wndCustomContextMenuItems wnd = new wndCustomContextMenuItems();
			wnd.ShowDialog();
		}

		private void btnCheckBox_Click(object sender, RoutedEventArgs e)
		{
			wndCheckBoxes wnd = new wndCheckBoxes();
			wnd.ShowDialog();
		}

		private void btnIcons_Click(object sender, RoutedEventArgs e)
		{
			wndCustomIcons wnd = new wndCustomIcons();
			wnd.ShowDialog();
		}
	}
}
