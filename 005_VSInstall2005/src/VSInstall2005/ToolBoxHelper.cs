using System;
using System.Reflection;
using EnvDTE;
using Microsoft.Win32;
using System.Collections.Specialized;

namespace VSInstall2005
{
    /// <summary>
    /// Adds or removes the assemblies' components in one named toolbox tab of an IDE instance
    /// through DTE. It holds the DTE but never quits it.
    /// </summary>
    internal class ToolBoxHelper
    {
        private DTE dte;
        private StringCollection scAssemblies;
        private StringCollection scComponentNames;
        private string tabName;

        public ToolBoxHelper(
            DTE dte, 
            StringCollection scAssemblies, 
            StringCollection scComponentNames,
            string tname)
        {
            this.dte = dte;
            this.scComponentNames = scComponentNames;
            this.scAssemblies = scAssemblies;
            this.tabName = tname;
        }

        public void Close()
        {
            //releases the dte, but does not close it.
            dte = null;
        }

        /// <summary>
        /// Returns null when the toolbox window or its object cannot be obtained, and callers then
        /// return false.
        /// </summary>
        private ToolBoxTabs GetToolBoxTabs()
        {
            //get toolbox object
            //sometimes entire dte is correct but toolbox.object fails!
            dte.ExecuteCommand("View.PropertiesWindow", "");
            // The window found by this identifier must expose a ToolBox as its Object, which is
            // checked below.
            Window win = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
            if(win == null)
            {
                return null;
            }
            //get toolbox object
            ToolBox toolbox = win.Object as ToolBox;
            if(toolbox == null)
            {
                return null;
            }
            ToolBoxTabs tabs = toolbox.ToolBoxTabs;
            return tabs;
        }

        private ToolBoxTab FindTab(
                                ToolBoxTabs tabs, 
                                string tabName)
        {
            // The match is exact and case-sensitive. The first tab with the name wins.
            foreach(ToolBoxTab tab in tabs)
            {
                if(tab.Name == tabName)
                {
                    return tab;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false if the toolbox or the tab is unavailable. Each assembly path is added once
        /// in .NET component format.
        /// </summary>
        public bool Install()
        {
            //get toolboxtab object
            ToolBoxTabs tabs = GetToolBoxTabs();
            //get toolbox tab object
            if(tabs == null)
            {
                return false;
            }
            //find TabName tab
            ToolBoxTab myTab = FindTab(tabs, tabName);
            if( myTab == null)
            {
                myTab = tabs.Add(tabName);
            }
            if(myTab == null)
            {
                return false;
            }
            //select our tab
            myTab.Activate();
            //look for each assembly
            foreach(string assName in scAssemblies)
            {
                //add all the componetns to the tab where the toolbox was found
                myTab.ToolBoxItems.Add("test", assName, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            }
            return true;
        }

        public bool DeleteExistingTabItems(ToolBoxTab tab)
        {
            int itemCount = tab.ToolBoxItems.Count;
            // Counts down from Count to 1, e.g. 4, 3, 2, 1. The collection is 1-based and deleting
            // an item shifts the ones after it, so going backward keeps the unvisited indexes
            // valid.
            for(int i = itemCount; i > 0;i--)
            {
                ToolBoxItem item = tab.ToolBoxItems.Item(i);
                // Component names were lowercased by SplitString, so item names are lowercased to
                // match.
                if(scComponentNames.Contains(item.Name.ToLower()))
                {
                    item.Delete();
                }
            }
            // True only when the Pointer item is all that remains in the tab.
            if(tab.ToolBoxItems.Count == 1 && tab.ToolBoxItems.Item(1).Name == "Pointer")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the toolbox is unavailable. A missing tab still counts as
        /// success.
        /// </summary>
        public bool Uninstall()
        {
            //get toolboxtab object
            ToolBoxTabs tabs = GetToolBoxTabs();
            //toolbox object not found
            if(tabs == null)
            {
                return false;
            }
            //find our tab
            ToolBoxTab myTab = FindTab(tabs, tabName);
            //find the tab in tool box and remove all the components registered by uit
            if(myTab != null)
            {
                //if all toolbox items have been deleted, also delete the tab
                if(DeleteExistingTabItems(myTab) == true)
                {
                    myTab.Delete();
                }
            }
            //ok
            return true;

        }
    }
}
