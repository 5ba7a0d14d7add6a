// Stand-in for the vendor's design-time menu actions, which the Visual Studio add-ins (parts 004,
// 007, 008 and 009) call on a control: one file, compiled into each control's stand-in. The
// vendor's own services are not rebuilt: About names the control's assembly and version, the
// licence activator always refuses, and the rest say what they would open.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace LogicNP.DesignTime
{
    /// <summary>
    /// The base of a control whose design-time menu calls OnAbout(null, null) and the like on it.
    /// </summary>
    public class DesignTimeControl<TControl> : ContentControl
    {
        static void Say(string text)
        {
            MessageBox.Show(text, typeof(TControl).Name);
        }

        public static void OnAbout(object sender, EventArgs e)
        {
            AssemblyName name = typeof(TControl).Assembly.GetName();
            Say(name.Name + "\nVersion " + name.Version);
        }

        public static void OnRegister(object sender, EventArgs e)
        {
            Say("No licence server can be reached here: the licence was not activated.");
        }

        public static void OnContact(object sender, EventArgs e)
        {
            Say("This would open the product support contact page.");
        }

        public static void OnOpenHelp(object sender, EventArgs e)
        {
            Say("This would open the help file.");
        }

        public static void OnOpenSamples(object sender, EventArgs e)
        {
            Say("This would open the samples folder.");
        }

        public static void OnViewOrderInfo(object sender, EventArgs e)
        {
            Say("This would open the ordering information.");
        }
    }
}
