// Stand-in for the vendor's internet shortcut component (the real assembly can't be had): reads and
// writes the INI form of a .url file. Description, Comments, WhatsNew and Author, which Windows
// keeps elsewhere, go into the same section of the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace LogicNP.ShellObjects
{
    /// <summary>
    /// A hot key as Windows stores it: the key code in the low byte, the modifiers above it.
    /// </summary>
    public enum Hotkey
    {
    }

    /// <summary>
    /// Windows' show-command numbers.
    /// </summary>
    public enum ShowCommand
    {
        Normal = 1,
        Maximized = 3,
        ShowMinimizedNoFocus = 7
    }

    public class UrlLinkWPF : FrameworkElement
    {
        const string Section = "[InternetShortcut]";

        public string Url { get; set; }
        public string WorkingDirectory { get; set; }
        public string IconFile { get; set; }
        public int IconIndex { get; set; }
        public Hotkey Hotkey { get; set; }
        public ShowCommand ShowCommand { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
        public string WhatsNew { get; set; }
        public string Author { get; set; }

        public UrlLinkWPF()
        {
            Clear();
        }

        public void Clear()
        {
            Url = WorkingDirectory = IconFile = Description = Comments = WhatsNew = Author = "";
            IconIndex = 0;
            Hotkey = 0;
            ShowCommand = ShowCommand.Normal;
        }

        /// <summary>
        /// Reads the [InternetShortcut] section; what the file lacks is left cleared.
        /// </summary>
        public void LoadFromFile(string file)
        {
            Clear();
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    inSection = string.Equals(line, Section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (inSection && equals > 0)
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1);
            }
            string value;
            if (values.TryGetValue("URL", out value)) Url = value;
            if (values.TryGetValue("WorkingDirectory", out value)) WorkingDirectory = value;
            if (values.TryGetValue("IconFile", out value)) IconFile = value;
            if (values.TryGetValue("Description", out value)) Description = value;
            if (values.TryGetValue("Comments", out value)) Comments = value;
            if (values.TryGetValue("WhatsNew", out value)) WhatsNew = value;
            if (values.TryGetValue("Author", out value)) Author = value;
            int number;
            if (values.TryGetValue("IconIndex", out value) && int.TryParse(value, out number)) IconIndex = number;
            if (values.TryGetValue("HotKey", out value) && int.TryParse(value, out number)) Hotkey = (Hotkey)number;
            if (values.TryGetValue("ShowCommand", out value) && int.TryParse(value, out number)) ShowCommand = (ShowCommand)number;
        }

        public void SaveToFile(string file)
        {
            List<string> lines = new List<string>();
            lines.Add(Section);
            lines.Add("URL=" + Url);
            lines.Add("WorkingDirectory=" + WorkingDirectory);
            lines.Add("IconFile=" + IconFile);
            lines.Add("IconIndex=" + IconIndex);
            lines.Add("HotKey=" + (int)Hotkey);
            lines.Add("ShowCommand=" + (int)ShowCommand);
            lines.Add("Description=" + Description);
            lines.Add("Comments=" + Comments);
            lines.Add("WhatsNew=" + WhatsNew);
            lines.Add("Author=" + Author);
            File.WriteAllLines(file, lines);
        }
    }
}
