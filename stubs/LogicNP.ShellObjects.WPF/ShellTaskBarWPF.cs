// Stand-in for the vendor's task bar component (the real assembly can't be had). Other programs'
// task bar buttons are the Windows shell's: here the tabs are the desktop's programs that have a
// main window, as System.Diagnostics lists them, kept in the component's own order.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace LogicNP.ShellObjects
{
    public class ShellTaskBarTab
    {
        internal ShellTaskBarTab(Process process)
        {
            ProcessId = process.Id;
            Title = process.MainWindowTitle;
        }

        public int ProcessId { get; }
        public string Title { get; }

        public override string ToString()
        {
            return Title;
        }
    }

    public class ShellTaskBarWPF : FrameworkElement
    {
        List<ShellTaskBarTab> tabs;
        ShellTaskBarTab activeTab;

        List<ShellTaskBarTab> Tabs
        {
            get
            {
                if (tabs == null)
                {
                    tabs = new List<ShellTaskBarTab>();
                    int self = Process.GetCurrentProcess().Id;
                    foreach (Process process in Process.GetProcesses())
                    {
                        if (process.MainWindowHandle == IntPtr.Zero)
                            continue;
                        ShellTaskBarTab tab = new ShellTaskBarTab(process);
                        tabs.Add(tab);
                        if (process.Id == self)
                            activeTab = tab;
                    }
                }
                return tabs;
            }
        }

        public ShellTaskBarTab[] GetTabs()
        {
            return Tabs.ToArray();
        }

        /// <summary>
        /// The tab last activated; at first, this program's own.
        /// </summary>
        public ShellTaskBarTab GetActiveTab()
        {
            return Tabs.Contains(activeTab) ? activeTab : null;
        }

        public void DeleteAllTabs()
        {
            Tabs.Clear();
        }

        public void AddTabs(ShellTaskBarTab[] newTabs)
        {
            Tabs.AddRange(newTabs);
        }

        public void ActivateTab(ShellTaskBarTab tab)
        {
            if (Tabs.Contains(tab))
                activeTab = tab;
        }

        public void DeleteTab(ShellTaskBarTab tab)
        {
            Tabs.Remove(tab);
        }
    }
}
