/*
 * Registers or unregisters assemblies as Visual Studio toolbox controls from the command line.
 * Main parses the mode, the file list, the component names, the tab name and an optional WPF flag.
 * For each file that exists, it writes or deletes a ToolboxControlsInstaller registry entry under
 * nine product roots, then raises or lowers each root's Default Items counter once. For non-WPF
 * controls it then attaches to or starts a Visual Studio 2005 automation object under the COM
 * message filter and lets ToolBoxHelper rebuild the named tab. Errors are caught at each level, so
 * the process ends silently.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using System.Drawing.Design;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Collections.Specialized;


using VSInstall2005;

namespace VSInstall2005
{
    /// <summary>
    /// Contains functions to install overlays
    /// </summary>
    internal class VSInstall2005
    {
        /// <summary>
        /// Split a string by delimiter char, convert to low case, 
        /// remove empty strings and put into a string array
        /// </summary>
        /// <param name="str">source string</param>
        /// <param name="delimiter">the delimiter char</param>
        /// <returns>an array containing finally split strings</returns>
        static string []SplitString(string str, char delimiter)
        {
            // Split keeps empty entries for doubled or trailing delimiters. For example,
            // "A.dll,,b.dll," gives four entries; the first pass counts two of them as non-empty
            // to size the result, and the second pass copies them lowercased as "a.dll" and
            // "b.dll".
            string[] strArray = str.Split(delimiter);
            //count non empty strings in the array
            int nonEmptyStrings = 0;
            foreach(string s in strArray)
            {
                // Only exactly empty entries are dropped, so an entry of spaces is kept with its
                // spaces, and an empty input yields an empty array.
                if( s != string.Empty)
                {
                    nonEmptyStrings++;
                }
            }
            int index = 0;
            //new array to store only non empty strings
            string []retStringArray = new string[nonEmptyStrings];
            foreach(string s in strArray)
            {
                //if string is not empty
                if( s != String.Empty)
                {
                    //store in new array
                    retStringArray[index++] = s.ToLower();
                }
            }
            return retStringArray;
        }

        /// <summary>
        /// Adds one to or subtracts one from the Default Items DWORD under a product root's toolbox
        /// package key. Main calls it once per root after all files are handled, so each run
        /// changes the counter by one however many files were processed.
        /// </summary>
        public static void ChangeCounter(string basekey, bool increament)
        {
            // The key is opened for writing, not created, so no keys get created for editions
            // that are not installed. Failures such as missing write access propagate to the
            // caller.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(
                basekey + "\\Packages\\{2c298b35-07da-45f1-96a3-be55d91c8d7a}" +
                "\\Toolbox", true);
            // Nothing is written when the key or the value is absent.
            if (key == null)
            {
                return;
            }
            object ov = key.GetValue("Default Items");
            if (ov == null)
            {
                key.Close();
                return;
            }
            // The unboxing cast needs a DWORD value. Any other kind throws InvalidCastException to
            // the caller, and in Main that skips the counters of the remaining roots.
            int v = (int)ov;
            if (increament)
            {
                v++;
            }
            else
            {
                // The result is not clamped: a value of 0 becomes -1 on uninstall, and
                // int.MaxValue wraps on install in the default unchecked context.
                v--;
            }
            // The value is written back as a DWORD, so its kind stays the one the cast above
            // expects.
            key.SetValue("Default Items", v, RegistryValueKind.DWord);
            key.Close();
        }

        /// <summary>
        /// Creates the ToolboxControlsInstaller entry that holds the tab and code base of one
        /// assembly under a product root. It returns false only when the root itself is absent.
        /// Failures while writing are swallowed and still return true, and Main ignores the result.
        /// </summary>
        public static bool AddToToolBox(
            bool wpf, 
            string basekey, 
            string cName, 
            string tabName, 
            string path
            )
        {
            try
            {
                // The root is opened read-only just to test that the product is installed and is
                // closed at once, so no entry is created for a missing product.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(basekey);
                if (key == null)
                {
                    return false;
                }
                key.Close();
                string keyName = basekey + "\\ToolboxControlsInstaller\\" 
                    + cName;
                // CreateSubKey opens the key if it exists or creates it along with any missing
                // parents. The key name is the assembly full name, whose Version, Culture and
                // PublicKeyToken parts contain commas and equals signs, which are legal in a key
                // name.
                key = Registry.LocalMachine.CreateSubKey(keyName);
                // The empty value name sets the key's default value, which holds the tab name.
                key.SetValue("", tabName, RegistryValueKind.String);
                key.SetValue("Codebase", path, RegistryValueKind.String);
                if (wpf)
                {
                    // WPFControls is written only for WPF controls, so a non-WPF install leaves
                    // any earlier value in place.
                    key.SetValue("WPFControls", "1", RegistryValueKind.String );

                }
                key.Close();
            }
            catch(Exception)
            {
                //ignore exception. this may have been tried for a 
                //non-existent key.
            }
            return true;
        }

        public static bool RemoveToolBox(
            string basekey, 
            string cName
            )
        {
            try
            {
                string keyName = basekey + "\\ToolboxControlsInstaller\\" 
                    + cName;
                // With throwOnMissingSubKey set to false, an absent entry is not an error. Other
                // failures, such as the entry having subkeys, are swallowed, so the method always
                // returns true.
                Registry.LocalMachine.DeleteSubKey(keyName, false);
            }
            catch(Exception)
            {
            }
            return true;
        }


        /// <summary>
        /// 1. Pass;
        ///     -i for install
        ///     -u for uninstall
        /// 2. Pass the full path of the filename, seperated by ','
        /// 3. Component names, seperated by ','
        /// 4. Desired name of Tab in Toolbox window.
        /// 6. "WPF" for WPF controls.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Every failure ends up caught here or in an inner catch, so the process ends without
            // reporting anything.
            try
            {
                //check if correct number of args
                if( args.Length < 2 )
                {
                    // Fewer than two arguments means there is no mode or file list, so nothing is
                    // done.
                    return;
                }
                bool install;
                //check param
                if( args[0] == "-u")
                {
                    install = false;

                }
                else if( args[0] == "-i")
                {
                    //we are installing
                    install = true;
                }
                else
                {
                    //invalid mode
                    return;
                }
                //split filenames by ',' and create a StringCollection
                StringCollection fileNames = new StringCollection();
                // File paths come back lowercased from SplitString, and that lowercased text is
                // what AddToToolBox stores as the Codebase.
                fileNames.AddRange(SplitString(args[1], ','));

                //list of components exported by asssembly
                StringCollection componentNames = new StringCollection();
                // Component names are optional, and the collection stays empty when they are
                // absent. SplitString lowercases them so they match the lowercased toolbox item
                // names that ToolBoxHelper compares.
                if(args.Length > 2)
                {
                    //split seperated by comma
                    componentNames.AddRange(SplitString(args[2], ','));
                }
                // The sixth argument is optional too. Without it the controls are not WPF ones.
                bool wpf = args.Length > 5 && args[5] == "WPF";
                DTE dte = null;
                ToolBoxHelper tbHelper = null;
                // alreadyCreated and solutionCreated record what this run attached to or made. The
                // cleanup below uses them to quit only a Visual Studio this run started and to
                // close only a solution it created.
                bool alreadyCreated = false;
                bool solutionCreated = false;
                #region TOOLBOX_OPERATIONS
                //update registry, irrespective of DTE as RPC may fail for intellesense.
                try
                {
                    //get the tabName
                    string tabName = args[3];
                    // tabName is read from args[3] just above. With fewer than four arguments that
                    // read throws, and the catch at the end of this block skips every registry
                    // change.
                    foreach(string file in fileNames)
                    {
                        // Each file has its own try, so a file that fails to load only skips its
                        // own entries and the loop goes on with the next one.
                        try
                        {
                            if(!install ) //uninstalling
                            {
                                // A missing file is skipped. The assembly is loaded only for its
                                // full name, which names the registry entry.
                                if(File.Exists(file) && !wpf)
                                {
                                    Assembly asm = Assembly.LoadFrom(file);
                                    // The same nine roots are used throughout: VisualStudio,
                                    // VCSExpress and VBExpress, each at 9.0, 10.0 and 11.0. An
                                    // absent root or entry is silently passed over.
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VisualStudio\\9.0", 
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VCSExpress\\9.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VBExpress\\9.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VisualStudio\\10.0", 
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VCSExpress\\10.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VBExpress\\10.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VisualStudio\\11.0", 
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VCSExpress\\11.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VBExpress\\11.0",
                                                    asm.FullName);
                                }
                                // Removal does not depend on wpf: this block deletes the same nine
                                // entries as the one above, and each file is handled by exactly
                                // one of the two blocks.
                                if(File.Exists(file) && wpf)
                                {
                                    Assembly asm = Assembly.LoadFrom(file);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VisualStudio\\9.0", 
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VCSExpress\\9.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VBExpress\\9.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VisualStudio\\10.0", 
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VCSExpress\\10.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VBExpress\\10.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VisualStudio\\11.0", 
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VCSExpress\\11.0",
                                                    asm.FullName);
                                    RemoveToolBox(
                                                    "Software\\Microsoft\\VBExpress\\11.0",
                                                    asm.FullName);
                                }
                            }
                            else //installing
                            {
                                if(File.Exists(file) && !wpf)
                                {
                                    Assembly asm = Assembly.LoadFrom(file);
                                    // Each entry is keyed by the assembly full name, as in
                                    // removal, so a later uninstall of the same file finds the
                                    // same keys.
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VisualStudio\\9.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VCSExpress\\9.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VBExpress\\9.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VisualStudio\\10.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VCSExpress\\10.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VBExpress\\10.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VisualStudio\\11.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VCSExpress\\11.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
									AddToToolBox(
                                                    false, 
                                                    "Software\\Microsoft\\VBExpress\\11.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                }
                                if(File.Exists(file) && wpf)
                                {
                                    Assembly asm = Assembly.LoadFrom(file);
                                    // These are the same nine roots as above, but with wpf set to
                                    // true, so each entry also gets the WPFControls value.
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VisualStudio\\9.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VCSExpress\\9.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VBExpress\\9.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VisualStudio\\10.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VCSExpress\\10.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VBExpress\\10.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VisualStudio\\11.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                    AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VCSExpress\\11.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
									AddToToolBox(
                                                    true, 
                                                    "Software\\Microsoft\\VBExpress\\11.0", 
                                                    asm.FullName,
                                                    tabName,
                                                    file);
                                }
                            }
                        }
                        catch
                        {
                            //ignore this assBase. we will continue with next
                            //so that all managed dlls get registered with
                            //intellesense.
                        }
                    }
                    // The counters change even when no file was registered, for example when every
                    // path was missing. Each call returns quietly for a root or value that does
                    // not exist.
                    ChangeCounter("Software\\Microsoft\\VisualStudio\\9.0", install);
                    ChangeCounter("Software\\Microsoft\\VCSExpress\\9.0", install);
                    ChangeCounter("Software\\Microsoft\\VBExpress\\9.0", install);
                    ChangeCounter("Software\\Microsoft\\VisualStudio\\10.0", install);
                    ChangeCounter("Software\\Microsoft\\VCSExpress\\10.0", install);
                    ChangeCounter("Software\\Microsoft\\VBExpress\\10.0", install);
                    ChangeCounter("Software\\Microsoft\\VisualStudio\\11.0", install);
                    ChangeCounter("Software\\Microsoft\\VCSExpress\\11.0", install);
                    ChangeCounter("Software\\Microsoft\\VBExpress\\11.0", install);
                }
                catch(Exception)
                {
                    //do not re-throw
                }
                #region SOLUTION_BASED_TOOLBOX
                // The automation step runs only for non-WPF controls; WPF controls rely on the
                // registry entries alone.
                if(!wpf)
                {
                    //register message filter
                    try
                    {
                        // The filter is registered on this STA thread before the first automation
                        // call and revoked in the finally below. While it is registered, calls
                        // that a busy Visual Studio rejects with retry-later are retried at once.
                        MessageFilter.Register();
                        //register componenets without using any kind of solution
                        dte = GetDesignTimeEnvironment(
                                                    VSProgID.VS2005,
                                                    ref alreadyCreated);
                        //open up a solution to which we will add the templates,
                        //because sometimes the designer doesn't create
                        //a valid project, so w/o this, the replace-an-item
                        //trick fails.  This repro is painful!
                        try 
                        {
                            // GetRandomFileName creates no file, and only its base name is kept.
                            // For example, "x1a2b3c4.d5e" yields the project folder
                            // "<temp>\x1a2b3c4".
                            string slnFile = 
                                    Path.GetFileNameWithoutExtension(
                                    Path.GetRandomFileName());
                            string tempFolder = String.Format("{0}{1}", 
                                    Path.GetTempPath(), 
                                    slnFile);
                            // If the solution object is not a Solution2, sln is null and the next
                            // line throws, which the catch below absorbs like any other failure
                            // here.
                            Solution2 sln = dte.Solution as Solution2;
                            // A project is added only when no solution is open, meaning there are
                            // no projects and no file name. An instance in which the user already
                            // has a solution open is left as it is.
                            if(sln.Projects.Count == 0 && sln.FullName == String.Empty)
                            {
                                // The C# Windows Application template is tried first, and a null
                                // result falls back to the Visual Basic one.
                                string strProjectTemplate = sln.GetProjectTemplate(
                                    "WindowsApplication.zip", "CSharp");
                                if(strProjectTemplate == null)
                                {
                                    strProjectTemplate = sln.GetProjectTemplate(
                                        "WindowsApplication.zip", "VisualBasic");
                                }
                                // With Exclusive set to false, the project is added to the current
                                // solution instead of closing it first. The project is named
                                // dummyproj and placed in the temp folder built above.
                                sln.AddFromTemplate(strProjectTemplate, 
                                                    tempFolder, 
                                                    "dummyproj", 
                                                    false);
                                // This flag is set only after the project was added, so the
                                // cleanup closes only a solution this run made.
                                solutionCreated = true;
                            }
                        }
                        catch
                        {
                            //just continue on, the solution is unimportant 
                            //if the previous designer operation
                            //succeeded
                        }
                        // dte is null when no running instance answered and the ProgID could not
                        // be resolved to a type.
                        if(dte != null)
                        {
                            //create the tbHelper object
                            tbHelper = new ToolBoxHelper(
                                                        dte, 
                                                        fileNames, 
                                                        componentNames,
                                                        args[3]);
                            //install or uninstall as specified
                            if(install)
                            {
                                // On install, items matching the component names are removed
                                // first, so items from an earlier run are cleared before they are
                                // added again. Uninstall also deletes the tab once only the
                                // Pointer item is left.
                                tbHelper.Uninstall();
                                tbHelper.Install();
                            }
                            else
                            {
                                tbHelper.Uninstall();
                            }
                            //close the solution if we created one
                            if(solutionCreated)
                            {
                                try
                                {
                                    // Close(false) closes the temporary solution without saving
                                    // it.
                                    dte.Solution.Close(false);
                                }
                                catch
                                {
                                    //ignore
                                }
                            }
                        }
                    }
                    catch(Exception)
                    {
                        //ignore all dte exception
                    }
                    finally
                    {
                        //revoke message filters
                        MessageFilter.Revoke();
                        //dispose toolbox helper.
                        if(tbHelper != null)
                        {
                            // Close only drops the helper's reference; the automation object
                            // itself is handled just below.
                            tbHelper.Close();
                            tbHelper = null;
                        }
                        if(dte != null)
                        {
                            if( alreadyCreated == false)
                            {
                                // Quit is called only for an instance this run created, so an
                                // attached Visual Studio that was already running stays open.
                                dte.Quit();
                            }
                            dte = null;
                        }
                    }
                }
                #endregion
                #endregion
            }
            catch (Exception)
            {
                //difficult to present error to user!
            }
        }

        /// <summary>
        /// Get running or create new instance of design-time environment.
        /// </summary>
        public static EnvDTE.DTE GetDesignTimeEnvironment(
            string progID,
            ref bool alreadyCreated)
        {
            // The flag is reset first, so every path that does not attach to a running instance
            // reports false.
            alreadyCreated = false;
            EnvDTE.DTE dte;
            try
            {
                //first lets try to get already running instance
                //as errors are more likely if we create new instance of vs
                //when some other VS instances are running.
                dte = (EnvDTE.DTE)
                        System.Runtime.InteropServices.Marshal
                            .GetActiveObject(progID);
                try 
                {
                    // GetActiveObject throws when no instance is registered for the ProgID. A
                    // found instance must also run this command; if the command fails, the
                    // instance is dropped and a new one is created below.
                    dte.ExecuteCommand("View.PropertiesWindow", "");
                    // Here true means the instance was already running, which tells Main not to
                    // quit it.
                    alreadyCreated = true;
                }
                catch
                {
                    dte = null;
                }
            }
            catch (Exception)
            {
                dte = null;
            }
            //if no instance
            if( dte == null )
            {
                //get type based on RPID
                Type type = Type.GetTypeFromProgID(progID);
                //handle error
                if(type != null ) 
                {
                    //create the instance
                    dte = (EnvDTE.DTE)Activator.CreateInstance(type);
                }
            }
            // Returns null when the ProgID is not registered. An error from CreateInstance is not
            // caught here and reaches the try around Main's automation step.
            return dte;
        }
    }
}
