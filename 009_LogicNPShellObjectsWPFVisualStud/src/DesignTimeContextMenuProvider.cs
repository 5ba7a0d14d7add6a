/*
 * Adds a group of six designer context-menu actions to the selected component, each forwarding to
 * a static method on ShellLinkWPF. The constructor builds one MenuGroup, wires each MenuAction's
 * Execute event to a private handler and adds the group to the provider's Items. Every handler
 * passes null sender and null arguments.
 */
using System;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;

using LogicNP.ShellObjects.WPF.VisualStudio.Design;

namespace LogicNP.ShellObjects.WPF.VisualStudio.Design
{
	/// <summary>
	/// Deriving from PrimarySelectionContextMenuProvider ties the menu to the primary selection.
	/// </summary>
	class DesignTimeContextMenuProvider : PrimarySelectionContextMenuProvider
	{
		public DesignTimeContextMenuProvider()
			: base()
		{
			// The same string serves as the group's name and its display name.
			MenuGroup mg = new MenuGroup("LogicNPGroup", "LogicNPGroup");

			// Actions are listed in the order they are added to the group.
			MenuAction ma = new MenuAction("About...");
			ma.Execute += new EventHandler<MenuActionEventArgs>(OnAbout);
			mg.Items.Add(ma);
			
			ma = new MenuAction("License Activator...");
			ma.Execute += new EventHandler<MenuActionEventArgs>(OnRegister);
			mg.Items.Add(ma);

			ma = new MenuAction("Contact Product Support...");
			ma.Execute += new EventHandler<MenuActionEventArgs>(OnContact);
			mg.Items.Add(ma);

			ma = new MenuAction("Open Help File...");
			ma.Execute += new EventHandler<MenuActionEventArgs>(OnOpenHelp);
			mg.Items.Add(ma);

			ma = new MenuAction("Open Samples Folder...");
			ma.Execute += new EventHandler<MenuActionEventArgs>(OnOpenSamples);
			mg.Items.Add(ma);

			ma = new MenuAction("View Ordering Info...");
			ma.Execute += new EventHandler<MenuActionEventArgs>(OnViewOrderInfo);
			mg.Items.Add(ma);

			// The group joins the provider's Items only after all six actions are in it.
			base.Items.Add(mg);
		}

		/// <summary>
		/// Each handler ignores its sender and event arguments and passes nulls, so the target
		/// method gets no designer context.
		/// </summary>
		void OnAbout(Object sender, MenuActionEventArgs e)
		{
			LogicNP.ShellObjects.WPF.ShellLinkWPF.OnAbout(null, null);
		}

		void OnRegister(Object sender, MenuActionEventArgs e)
		{
			LogicNP.ShellObjects.WPF.ShellLinkWPF.OnRegister(null, null);
		}

		void OnContact(Object sender, MenuActionEventArgs e)
		{
			LogicNP.ShellObjects.WPF.ShellLinkWPF.OnContact(null, null);
		}

		void OnOpenHelp(Object sender, MenuActionEventArgs e)
		{
			LogicNP.ShellObjects.WPF.ShellLinkWPF.OnOpenHelp(null, null);
		}

		void OnOpenSamples(Object sender, MenuActionEventArgs e)
		{
			LogicNP.ShellObjects.WPF.ShellLinkWPF.OnOpenSamples(null, null);
		}

		void OnViewOrderInfo(Object sender, MenuActionEventArgs e)
		{
			LogicNP.ShellObjects.WPF.ShellLinkWPF.OnViewOrderInfo(null, null);
		}
	}
}
