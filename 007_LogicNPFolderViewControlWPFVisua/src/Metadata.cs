/*
 * Adds a right-click menu to the FolderViewWPF control in the Visual Studio WPF designer. Register
 * builds an attribute table that attaches DesignTimeContextMenuProvider to the control type as a
 * feature, then adds that table to MetadataStore. The provider's constructor builds one menu group
 * of six actions. Each action's handler calls a static method on FolderViewWPF.
 */
using System;
using System.ComponentModel;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Interaction;

namespace LogicNP.FolderViewControl.WPF.VisualStudio.Design
{	
    // Register metadata for the design experience in Visual Studio

    internal class Metadata : IRegisterMetadata
    {
        public void Register()
        {
            AttributeTableBuilder builder = new AttributeTableBuilder();
            // The feature is attached to the control type, not to an instance, so every
            // FolderViewWPF the designer shows gets this menu.
            builder.AddCustomAttributes(typeof(LogicNP.FolderViewControl.WPF.FolderViewWPF), 
                new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
            MetadataStore.AddAttributeTable(builder.CreateTable());
        }  
    }
    
    // Design time context menu

    internal class DesignTimeContextMenuProvider : PrimarySelectionContextMenuProvider
    {
        public DesignTimeContextMenuProvider()
        {
            // The same string is used for the group's id and its display name. The group is added
            // to the provider's Items only after all six actions are in it.
            MenuGroup g = new MenuGroup("LogicNPGroup", "LogicNPGroup");

            MenuAction action = new MenuAction("About...");
            // One action variable is reused for each item. Each action is added to the group right
            // after its handler is wired, so earlier items are kept when the variable is
            // reassigned.
            action.Execute += new EventHandler<MenuActionEventArgs>(OnAbout);
            g.Items.Add(action);

            action = new MenuAction("License Activator...");
            action.Execute += new EventHandler<MenuActionEventArgs>(OnRegister);
            g.Items.Add(action);

            action = new MenuAction("Contact Product Support...");
            action.Execute += new EventHandler<MenuActionEventArgs>(OnContact);
            g.Items.Add(action);

            action = new MenuAction("Open Help File...");
            action.Execute += new EventHandler<MenuActionEventArgs>(OnOpenHelp);
            g.Items.Add(action);

            action = new MenuAction("Open Samples Folder...");
            action.Execute += new EventHandler<MenuActionEventArgs>(OnOpenSamples);
            g.Items.Add(action);

            action = new MenuAction("View Ordering Info...");
            action.Execute += new EventHandler<MenuActionEventArgs>(OnViewOrderInfo);
            g.Items.Add(action);

            Items.Add(g); 
        }

        private void OnAbout(object sender, MenuActionEventArgs e)
        {
            // Passes null for both sender and arguments, as the five handlers below also do. The
            // designer's MenuActionEventArgs are not passed on.
            LogicNP.FolderViewControl.WPF.FolderViewWPF.OnAbout(null, null);
        }

        private void OnRegister(object sender, MenuActionEventArgs e)
        {
            LogicNP.FolderViewControl.WPF.FolderViewWPF.OnRegister(null, null);
        }

        private void OnContact(object sender, MenuActionEventArgs e)
        {
            LogicNP.FolderViewControl.WPF.FolderViewWPF.OnContact(null, null);
        }

        private void OnOpenHelp(object sender, MenuActionEventArgs e)
        {
            LogicNP.FolderViewControl.WPF.FolderViewWPF.OnOpenHelp(null, null);
        }

        private void OnOpenSamples(object sender, MenuActionEventArgs e)
        {
            LogicNP.FolderViewControl.WPF.FolderViewWPF.OnOpenSamples(null, null);
        }

        private void OnViewOrderInfo(object sender, MenuActionEventArgs e)
        {
            // This is the last of the six forwarders. Like the others, it ignores its own sender
            // and event data.
            LogicNP.FolderViewControl.WPF.FolderViewWPF.OnViewOrderInfo(null, null);
        }   
    }

}
