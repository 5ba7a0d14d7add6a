using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Samples.Tests
{
    /// <summary>
    /// Runs a program's own Main in this process. The registry is Mono's, kept in a throw-away
    /// folder: MONO_REGISTRY_PATH is read once, on the first registry access of the process.
    /// </summary>
    static class Programs
    {
        static readonly string registryFolder = Path.Combine(Path.GetTempPath(), "samples-registry-" + Guid.NewGuid());

        static Programs()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryFolder);
        }

        public static RegistryKey Machine
        {
            get { return Registry.LocalMachine; }
        }

        public static void ClearRegistry()
        {
            Machine.DeleteSubKeyTree("Software", false);
        }

        public static void Run(string assemblyName, params string[] args)
        {
            Assembly.Load(assemblyName).EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// A folder of lower-case name (VSInstall2005 lower-cases the paths it is given) holding a
        /// copy of a real assembly.
        /// </summary>
        public static string CopyAssembly(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "samples-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name);
            File.Copy(typeof(FactAttribute).Assembly.Location, file);
            return file;
        }
    }

    public class VSInstall2005Tests
    {
        const string Counter = "\\Packages\\{2c298b35-07da-45f1-96a3-be55d91c8d7a}\\Toolbox";
        static readonly string AssemblyFullName = typeof(FactAttribute).Assembly.FullName;

        public VSInstall2005Tests()
        {
            Programs.ClearRegistry();
            Programs.Machine.CreateSubKey("Software\\Microsoft\\VisualStudio\\9.0" + Counter).SetValue("Default Items", 5, RegistryValueKind.DWord);
            Programs.Machine.CreateSubKey("Software\\Microsoft\\VCSExpress\\10.0" + Counter).SetValue("Default Items", 2, RegistryValueKind.DWord);
            Programs.Machine.CreateSubKey("Software\\Microsoft\\VisualStudio\\11.0");
        }

        static RegistryKey Entry(string edition)
        {
            return Programs.Machine.OpenSubKey("Software\\Microsoft\\" + edition + "\\ToolboxControlsInstaller\\" + AssemblyFullName);
        }

        static object Items(string edition)
        {
            return Programs.Machine.OpenSubKey("Software\\Microsoft\\" + edition + Counter).GetValue("Default Items");
        }

        [Fact]
        public void InstallAndUninstallWpfControlsInEveryPresentEdition()
        {
            string file = Programs.CopyAssembly("controls.dll");

            Programs.Run("VSInstall2005", "-i", file, "FileViewWPF", "My Controls", "", "WPF");

            foreach (string edition in new[] { "VisualStudio\\9.0", "VCSExpress\\10.0", "VisualStudio\\11.0" })
            {
                RegistryKey entry = Entry(edition);
                Assert.Equal("My Controls", entry.GetValue(""));
                Assert.Equal(file, entry.GetValue("Codebase"));
                Assert.Equal("1", entry.GetValue("WPFControls"));
            }
            Assert.Null(Programs.Machine.OpenSubKey("Software\\Microsoft\\VBExpress\\9.0\\ToolboxControlsInstaller"));
            Assert.Null(Programs.Machine.OpenSubKey("Software\\Microsoft\\VCSExpress\\9.0\\ToolboxControlsInstaller"));
            Assert.Equal(6, Items("VisualStudio\\9.0"));
            Assert.Equal(3, Items("VCSExpress\\10.0"));
            Assert.Null(Programs.Machine.OpenSubKey("Software\\Microsoft\\VisualStudio\\11.0" + Counter));

            Programs.Run("VSInstall2005", "-u", file, "FileViewWPF", "My Controls", "", "WPF");

            Assert.Null(Entry("VisualStudio\\9.0"));
            Assert.Null(Entry("VCSExpress\\10.0"));
            Assert.Null(Entry("VisualStudio\\11.0"));
            Assert.Equal(5, Items("VisualStudio\\9.0"));
            Assert.Equal(2, Items("VCSExpress\\10.0"));
        }

        [Fact]
        public void TooFewArgumentsOrAnUnknownModeChangeNothing()
        {
            string file = Programs.CopyAssembly("controls.dll");

            Programs.Run("VSInstall2005", "-i");
            Programs.Run("VSInstall2005", "-x", file, "FileViewWPF", "My Controls", "", "WPF");

            Assert.Null(Programs.Machine.OpenSubKey("Software\\Microsoft\\VisualStudio\\9.0\\ToolboxControlsInstaller"));
            Assert.Equal(5, Items("VisualStudio\\9.0"));
        }

        [Fact]
        public void NonWpfInstallWritesNoWpfControlsValue()
        {
            string file = Programs.CopyAssembly("controls.dll");

            Programs.Run("VSInstall2005", "-i", file, "FileView", "My Controls", "", "NET");

            RegistryKey entry = Entry("VisualStudio\\9.0");
            Assert.Equal(file, entry.GetValue("Codebase"));
            Assert.Null(entry.GetValue("WPFControls"));

            // Without the sixth argument the controls are not WPF ones.
            Programs.Run("VSInstall2005", "-u", file, "FileView", "My Controls");
            Assert.Null(Entry("VisualStudio\\9.0"));
            Programs.Run("VSInstall2005", "-i", file, "FileView", "My Controls");
            Assert.Null(Entry("VisualStudio\\9.0").GetValue("WPFControls"));
        }

        [Fact]
        public void MissingFileIsSkippedAndTheOthersStillGoIn()
        {
            string file = Programs.CopyAssembly("controls.dll");
            string missing = Path.Combine(Path.GetDirectoryName(file), "missing.dll");

            Programs.Run("VSInstall2005", "-i", missing + "," + file, "FileViewWPF", "My Controls", "", "WPF");

            Assert.Equal(file, Entry("VisualStudio\\9.0").GetValue("Codebase"));
        }
    }

    public class VSInstallTests
    {
        [Fact]
        public void InstallShowsTheInfoScreenUntilItIsClosed()
        {
            string file = Programs.CopyAssembly("controls.dll");
            string picture = Path.Combine(Path.GetDirectoryName(file), "picture.png");
            using (Bitmap bitmap = new Bitmap(40, 60))
            {
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            string text = null;
            Size? pictureSize = null;
            bool waitFormOpen = true;

            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    Form info = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "ToolBoxInfo");
                    if (info == null)
                        return;
                    timer.Stop();
                    text = info.Controls["label1"].Text;
                    pictureSize = ((PictureBox)info.Controls["pictureBox1"]).Image.Size;
                    waitFormOpen = Application.OpenForms.Cast<Form>().Any(f => f.Name == "FormWait");
                    ((Button)info.AcceptButton).PerformClick();
                };
                timer.Start();
                Programs.Run("VSInstall", "-i", file, "FileViewWPF", "Shell Controls", picture, "WPF");
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Assert.True(thread.Join(60000), "Main did not end");
            Assert.Contains("Controls from Shell Controls have been added", text);
            Assert.Equal(new Size(40, 60), pictureSize);
            Assert.False(waitFormOpen);
        }
    }
}
