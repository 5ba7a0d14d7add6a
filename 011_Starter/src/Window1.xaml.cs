/*
 * Lets the user drive an appbar control, shlAppBar, from the window's controls, and keeps those
 * controls in step with it. Radio-button handlers set the docking edge. Check-box handlers set
 * auto-hide, always-on-top, resizing and the edges the bar may be dragged to. After the edge or
 * the auto-hide setting changes, the IsAutoHidden label is read again from the control. When the
 * control reports an edge change, the matching radio button is checked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LogicNP.ShellObjects;

namespace Starter
{
	public partial class Window1 : Window
	{
		public Window1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// HostWindow is set here rather than in the constructor, so the control is given the
		/// window only after the window has loaded.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.HostWindow = this;
		}

		private void rbTop_Click(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.DockingEdge = DockingEdges.Top;
			this.UpdateAutoHiddenLabel();
		}

		private void rbLeft_Click(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.DockingEdge = DockingEdges.Left;
			this.UpdateAutoHiddenLabel();
		}

		private void rbRight_Click(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.DockingEdge = DockingEdges.Right;
			this.UpdateAutoHiddenLabel();
		}

		private void rbBottom_Click(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.DockingEdge = DockingEdges.Bottom;
			this.UpdateAutoHiddenLabel();
		}

		private void rbNone_Click(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.DockingEdge = DockingEdges.None;
			this.UpdateAutoHiddenLabel();
		}

		/// <summary>
		/// Reads IsAutoHidden back from the control instead of tracking it locally, so the label
		/// shows the control's state after each change.
		/// </summary>
		private void UpdateAutoHiddenLabel()
		{
			this.lblIsAutoHidden.Content = "IsAutoHidden: " + this.shlAppBar.IsAutoHidden.ToString();
		}

		/// <summary>
		/// Rebuilds the whole flag mask from all five check boxes on each call, so one method can
		/// serve every box. With no box checked the mask stays 0. IsChecked == true treats an
		/// indeterminate (null) box as unchecked. For example, checking Left and Top gives Left |
		/// Top.
		/// </summary>
		private void UpdateAllowedDragDockingEdges()
		{
			DragDockingEdges allowedEdges = 0;

			if (this.chkAllowUnDocking.IsChecked == true)
				allowedEdges = allowedEdges | DragDockingEdges.None;

			if (this.chkAllowLeft.IsChecked == true)
				allowedEdges = allowedEdges | DragDockingEdges.Left;

			if (this.chkAllowTop.IsChecked == true)
				allowedEdges = allowedEdges | DragDockingEdges.Top;

			if (this.chkAllowRight.IsChecked == true)
				allowedEdges = allowedEdges | DragDockingEdges.Right;

			if (this.chkAllowBottom.IsChecked == true)
				allowedEdges = allowedEdges | DragDockingEdges.Bottom;

			this.shlAppBar.AllowedDragDockingEdges = allowedEdges;
		}

		private void chkAutoHide_Checked(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.AutoHide = this.chkAutoHide.IsChecked.Value;
			this.UpdateAutoHiddenLabel();
		}

		private void chkAlwaysOnTop_Checked(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.AlwaysOnTop = this.chkAlwaysOnTop.IsChecked.Value;
		}

		private void chkAllowResize_Checked(object sender, RoutedEventArgs e)
		{
			this.shlAppBar.AllowResize = this.chkAllowResize.IsChecked.Value;
		}

		private void chkAllowUnDocking_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateAllowedDragDockingEdges();
		}

		private void chkAllowLeft_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateAllowedDragDockingEdges();
		}

		private void chkAllowTop_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateAllowedDragDockingEdges();
		}

		private void chkAllowRight_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateAllowedDragDockingEdges();
		}

		private void chkAllowBottom_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateAllowedDragDockingEdges();
		}

		/// <summary>
		/// Runs when the control reports a new docking edge, so the radio buttons follow the
		/// control.
		/// </summary>
		private void shlAppBar_DockingEdgeChanged(object sender, EventArgs e)
		{
			this.UpdateRadioButtons();
		}

		/// <summary>
		/// At most one branch runs. An edge that matches none of the five leaves the radio buttons
		/// as they are.
		/// </summary>
		private void UpdateRadioButtons()
		{
			if (this.shlAppBar.DockingEdge == DockingEdges.Bottom)
				this.rbBottom.IsChecked = true;
			else if (this.shlAppBar.DockingEdge == DockingEdges.Top)
				this.rbTop.IsChecked = true;
			else if (this.shlAppBar.DockingEdge == DockingEdges.Left)
				this.rbLeft.IsChecked = true;
			else if (this.shlAppBar.DockingEdge == DockingEdges.Right)
				this.rbRight.IsChecked = true;
			else if (this.shlAppBar.DockingEdge == DockingEdges.None)
				this.rbNone.IsChecked = true;
		}
	}
}
