using System;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Windows.Design.Interaction;

using LogicNP.ShComboBoxControl.WPF;

namespace LogicNP.ShComboBoxControl.WPF.VisualStudio.Design
{
    /// <summary>
    /// Provides design-time support for the ContextMenu available when the
    /// element is selected in the design view. The PrimarySelectionContextMenuProvider
    /// leverages the implementation of the MenuProvider and adds a set of default
    /// menu items for use with a primary selection. 
    /// </summary>
    class DesignTimeContextMenuProvider : PrimarySelectionContextMenuProvider
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DesignTimeContextMenuProvider class.
        /// </summary>
        public DesignTimeContextMenuProvider()
        {
            // Create a MenuGroup
            MenuGroup menuGroup = new MenuGroup("LogicNPGroup", "LogicNPGroup");

            // Create a MenuAction
            MenuAction menuAction;

            // Items are added to the group in display order, so the menu lists them in the same
            // order as these blocks; reordering the blocks reorders the menu.
            menuAction = new MenuAction("About...");
            menuAction.Execute += new EventHandler<MenuActionEventArgs>(OnAbout);
            menuGroup.Items.Add(menuAction);

            menuAction = new MenuAction("License Activator...");
            menuAction.Execute += new EventHandler<MenuActionEventArgs>(OnRegister);
            menuGroup.Items.Add(menuAction);

			menuAction = new MenuAction("Contact Product Support...");
			menuAction.Execute += new EventHandler<MenuActionEventArgs>(OnContact);
			menuGroup.Items.Add(menuAction);	

			menuAction = new MenuAction("Open Help File...");
            menuAction.Execute += new EventHandler<MenuActionEventArgs>(OnOpenHelp);
            menuGroup.Items.Add(menuAction);

			menuAction = new MenuAction("Open Samples Folder...");
			menuAction.Execute += new EventHandler<MenuActionEventArgs>(OnOpenSamples);
			menuGroup.Items.Add(menuAction);

            menuAction = new MenuAction("View Ordering Info...");
            menuAction.Execute += new EventHandler<MenuActionEventArgs>(OnViewOrderInfo);
            menuGroup.Items.Add(menuAction);

            // Add the MenuGroup
            Items.Add(menuGroup);
        }
        #endregion

        #region Event Handlers
		/// <summary>
		/// Each handler forwards to a static method on ShComboBoxWPF and passes null for both
		/// sender and event args, so those methods must not rely on either argument.
		/// </summary>
		void OnAbout(object sender, MenuActionEventArgs e)
		{
			// The designer's sender and MenuActionEventArgs are dropped here; the selected element
			// in e is never passed on.
			ShComboBoxWPF.OnAbout(null, null);
		}

		void OnRegister(object sender, MenuActionEventArgs e)
		{
			ShComboBoxWPF.OnRegister(null, null);
		}

		void OnContact(object sender, MenuActionEventArgs e)
		{
			ShComboBoxWPF.OnContact(null, null);
		}

        void OnOpenHelp(object sender, MenuActionEventArgs e)
        {
            ShComboBoxWPF.OnOpenHelp(null, null);
        }

		void OnOpenSamples(object sender, MenuActionEventArgs e)
		{
			ShComboBoxWPF.OnOpenSamples(null, null);
		}

        void OnViewOrderInfo(object sender, MenuActionEventArgs e)
        {
            ShComboBoxWPF.OnViewOrderInfo(null, null);
        }
		#endregion
	}
}
