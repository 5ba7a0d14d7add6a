/*
 * Adds a designer context menu that appears when the control is the primary selection. The
 * constructor builds one group of six labelled actions. Each action's handler forwards the click
 * to a same-named static method on FileViewWPF.
 */
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using System;

namespace LogicNP.FileViewControl.WPF.VisualStudio.Design
{
	internal class DesignTimeContextMenuProvider : PrimarySelectionContextMenuProvider
	{
		public DesignTimeContextMenuProvider ()
		{
			// The group's name and display text are the same string. All six actions go into this
			// one group, and the group is the provider's only top-level item.
			MenuGroup group = new MenuGroup("LogicNPGroup", "LogicNPGroup");
			MenuAction action1 = new MenuAction("About...");
			MenuAction action2 = new MenuAction("License Activator...");
			MenuAction action3 = new MenuAction("Contact Product Support...");
			MenuAction action4 = new MenuAction("Open Help File...");
			MenuAction action5 = new MenuAction("Open Samples Folder...");
			MenuAction action6 = new MenuAction("View Ordering Info...");

			// Each handler is attached before its action is added. The sequence of Add calls sets
			// the actions' order within the group.
			action1.Execute += OnAbout;
			group.Items.Add(action1);

			action2.Execute += OnRegister;
			group.Items.Add(action2);

			action3.Execute += OnContact;
			group.Items.Add(action3);

			action4.Execute += OnOpenHelp;
			group.Items.Add(action4);

			action5.Execute += OnOpenSamples;
			group.Items.Add(action5);

			action6.Execute += OnViewOrderInfo;
			group.Items.Add(action6);

			this.Items.Add(group);
		}

		void OnAbout(object sender, MenuActionEventArgs e)
		{
			// The designer's sender and event data are dropped. The static method receives null
			// for both arguments, so it must not depend on them.
			FileViewWPF.OnAbout(null, null);
		}

		void OnRegister(object sender, MenuActionEventArgs e)
		{
			FileViewWPF.OnRegister(null, null);
		}

		void OnContact(object sender, MenuActionEventArgs e)
		{
			FileViewWPF.OnContact(null, null);
		}

		void OnOpenHelp(object sender, MenuActionEventArgs e)
		{
			FileViewWPF.OnOpenHelp(null, null);
		}

		void OnOpenSamples(object sender, MenuActionEventArgs e)
		{
			FileViewWPF.OnOpenSamples(null, null);
		}

		void OnViewOrderInfo(object sender, MenuActionEventArgs e)
		{
			FileViewWPF.OnViewOrderInfo(null, null);
		}
	}
}
