// An example that does the designer's part, and no more, for the four design-time add-ins (Visual
// Studio's WPF designer is not served): it loads them, registers their metadata, creates the
// context menu provider that the metadata attaches to a control type, lists the menu and runs one
// action.
//
//   DesignerExample.exe <control type's full name> [<action's display name>]
//   e.g. DesignerExample.exe LogicNP.FileViewControl.FileViewWPF "About..."
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;

namespace DesignerExample
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: DesignerExample <control type> [<action>]");
                return 2;
            }
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            foreach (string file in Directory.GetFiles(folder, "*.VisualStudio.Design.dll"))
                Register(Assembly.LoadFrom(file));

            Type control = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(args[0])).FirstOrDefault(t => t != null);
            FeatureAttribute feature = control == null ? null
                : TypeDescriptor.GetAttributes(control).OfType<FeatureAttribute>().FirstOrDefault();
            if (feature == null)
            {
                Console.WriteLine("No add-in attaches a feature to " + args[0]);
                return 1;
            }
            PrimarySelectionContextMenuProvider menu =
                (PrimarySelectionContextMenuProvider)Activator.CreateInstance(feature.FeatureProviderType, true);
            foreach (MenuGroup group in menu.Items.OfType<MenuGroup>())
            {
                Console.WriteLine(group.DisplayName);
                foreach (MenuAction action in group.Items.OfType<MenuAction>())
                {
                    Console.WriteLine("  " + action.DisplayName);
                    if (args.Length > 1 && action.DisplayName == args[1])
                        action.Command.Execute(null);
                }
            }
            return 0;
        }

        /// <summary>
        /// Both registration styles: a class that registers into the store itself, and a class
        /// that provides a table for the store.
        /// </summary>
        static void Register(Assembly addIn)
        {
            foreach (Type type in addIn.GetTypes().Where(t => !t.IsAbstract))
            {
                if (typeof(IRegisterMetadata).IsAssignableFrom(type))
                    ((IRegisterMetadata)Activator.CreateInstance(type, true)).Register();
                else if (typeof(IProvideAttributeTable).IsAssignableFrom(type))
                    MetadataStore.AddAttributeTable(((IProvideAttributeTable)Activator.CreateInstance(type, true)).AttributeTable);
            }
        }
    }
}
