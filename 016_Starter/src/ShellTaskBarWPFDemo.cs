/*
 * Shows a shell task bar's tabs in a list box and lets the user move or remove them. A move swaps
 * two neighbours in the array from GetTabs, rebuilds the bar from that array and re-activates the
 * tab that was active before. The list box is refilled in GetTabs order after each change, so its
 * indices line up with the tab array.
 */
using LogicNP.ShellObjects;
using System.Windows;
using System.Windows.Controls;

namespace Starter {
  public partial class App : Application { }

  public partial class Window1 : Window {
    public Window1() {
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e) {
      PopulateListBox();
    }

    private void PopulateListBox() {
      lstTabs.Items.Clear();
      foreach (ShellTaskBarTab tab in shellTaskBar1.GetTabs())
        lstTabs.Items.Add(tab);
    }

    private void btnUp_Click(object sender, RoutedEventArgs e) {
      ShellTaskBarTab active = shellTaskBar1.GetActiveTab();
      ShellTaskBarTab[] tabs = shellTaskBar1.GetTabs();
      int selectedIndex = lstTabs.SelectedIndex;
      // A SelectedIndex of -1 (no selection) or 0 (first tab) skips the move; index 2 swaps with
      // index 1.
      if (selectedIndex > 0) {
        ShellTaskBarTab swap = tabs[selectedIndex - 1];
        tabs[selectedIndex - 1] = tabs[selectedIndex];
        tabs[selectedIndex] = swap;
        
        shellTaskBar1.DeleteAllTabs();
        shellTaskBar1.AddTabs(tabs);
        // Re-activates the tab captured before DeleteAllTabs and AddTabs.
        shellTaskBar1.ActivateTab(active);
        PopulateListBox();
      }
    }

    private void btnDown_Click(object sender, RoutedEventArgs e) {
      ShellTaskBarTab active = shellTaskBar1.GetActiveTab();
      ShellTaskBarTab[] tabs = shellTaskBar1.GetTabs();
      int selectedIndex = lstTabs.SelectedIndex;
      // Rejects -1 and the last index, so index + 1 always stays inside the array.
      if (selectedIndex < tabs.Length - 1 && selectedIndex >= 0) {
        ShellTaskBarTab swap = tabs[selectedIndex + 1];
        tabs[selectedIndex + 1] = tabs[selectedIndex];
        tabs[selectedIndex] = swap;
        
        shellTaskBar1.DeleteAllTabs();
        shellTaskBar1.AddTabs(tabs);
        shellTaskBar1.ActivateTab(active);
        PopulateListBox();
      }
    }

    private void btnRemove_Click(object sender, RoutedEventArgs e) {
      ShellTaskBarTab tab = lstTabs.SelectedItem as ShellTaskBarTab;
      if (tab != null)
        shellTaskBar1.DeleteTab(tab);
      PopulateListBox();
    }
  }
}
