using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
namespace EventLog
{
    /// <summary>
    /// Demonstrates the various component events.
    /// </summary>
    public partial class Window1 : System.Windows.Window
    {
      public Window1()
      {
         // Creates the named controls and attaches the XAML event handlers; no event is logged
         // before this runs.
         this.InitializeComponent();
      }

      private void btnGoUp_Click(object sender, RoutedEventArgs e)
      {
         this.shCmbBox.GoUp();
      }
      private void btnClearLog_Click(object sender, RoutedEventArgs e)
      {
         // Empties only the log; the checkbox choices stay as they are.
         this.lstLog.Items.Clear();
      }

      /// <summary>
      /// Handles the component's ItemSelected event.
      /// </summary>
      /// <param name="Sender">Standard object parameter.</param>
      /// <param name="e">Standard object parameter.</param>
      private void shCmbBox_ItemSelected(Object Sender, EventArgs e)
      {
         // IsChecked is a nullable bool, so comparing with true treats an indeterminate box as
         // unchecked. The event args carry nothing, so the new selection is read from the control
         // itself.
         if (this.chkItemSelected.IsChecked == true)
            this.lstLog.Items.Add("Item Selected. New Selection = " + this.shCmbBox.SelectedItem.DisplayName);
      }

      /// <summary>
      /// Handles the component's SelectionChanged event.
      /// </summary>
      /// <param name="Sender">Standard object parameter.</param>
      /// <param name="e">Standard object parameter.</param>
      private void shCmbBox_SelectionChanged(Object Sender, EventArgs e)
      {
         if (this.chkSelectionChanged.IsChecked == true)
            this.lstLog.Items.Add("Selection Changed. New Selection = " + this.shCmbBox.SelectedItem.DisplayName);
      }

      /// <summary>
      /// Handles the component's ListClosed event.
      /// </summary>
      /// <param name="Sender">Standard object parameter.</param>
      /// <param name="e">Standard object parameter.</param>
      private void shCmbBox_ListClosed(Object Sender, EventArgs e)
      {
         if (this.chkListClosed.IsChecked == true)
            this.lstLog.Items.Add("List Closed");
      }

      /// <summary>
      /// Handles the component's ListDropDown event.
      /// </summary>
      /// <param name="Sender">Standard object parameter.</param>
      /// <param name="e">Standard object parameter.</param>
      private void shCmbBox_ListDropDown(Object Sender, EventArgs e)
      {
         // As in the other handlers, logging follows the checkbox state at the moment the event
         // fires.
         if (this.chkListDropDown.IsChecked == true)
            this.lstLog.Items.Add("List Drop Down");
      }
   }
}
