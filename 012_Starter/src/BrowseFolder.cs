using System;
using System.Runtime.InteropServices;

namespace Starter
{
    // Helper class to browse for a folder
    public class BrowseFolder
    {
        #region SHBrowseForFolder

        //
        // Summary:
        //     Displays a dialog box that lets the user select a shell folder.
        //
        // Parameters:
        //   lpbi:
        //     [in] Information used to display the dialog box.
        //
        // Returns:
        //     PIDL of the selected folder, or zero if the dialog was cancelled.
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHBrowseForFolder([In] BrowseInfo lpbi);


        // Summary:
        //     Converts an item identifier list to a file system path.
        //
        // Parameters:
        //   pszPath:
        //     [out] Address of a buffer to receive the file system path. This buffer should
        //     be at least MAX_PATH characters in size.
        //
        // Returns:
        //
        //   true if successful; otherwise, false.
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern bool SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);

        #endregion


        #region GetMalloc

        // Summary:
        //     Retrieves the shell's allocator.
        //
        // Parameters:
        //   ppMalloc:
        //     [ref][out] Address of an IMalloc interface pointer that receives the shell’s
        //     IMalloc interface pointer.
        //
        // Returns:
        //     Returns standard COM return values.
        [DllImport("shell32.dll")]
        public static extern int SHGetMalloc([Out] [MarshalAs(UnmanagedType.LPArray)] IMalloc[] ppMalloc);
       

        //
        // get the SHMalloc to use later in freeing the IMalloc returned from SHBrowseForFolder
        //
        private static IMalloc GetSHMalloc()
        {
            // SHGetMalloc fills an out interface pointer, received here through a one-element
            // array.
            IMalloc[] ppMalloc = new IMalloc[1];
            SHGetMalloc(ppMalloc);
            return ppMalloc[0];
        }

        #endregion

        //
        // Bring up a dialog showing the users the folders they can select.
        //
        public static string GetPath(string displayTitle)
        {
            // setup BrowseInfo
            BrowseInfo bi = new BrowseInfo();
            IntPtr ptrOwner = IntPtr.Zero;
            // Display-name buffer of MAX_PATH (260) characters, sized in bytes by the system char
            // size: 520 bytes when that size is 2.
            IntPtr ptrDisplayName = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);

            // A zero root PIDL makes the dialog browse from the desktop.
            bi.pidlRoot = IntPtr.Zero;
            bi.hwndOwner = ptrOwner;
            bi.pszDisplayName = ptrDisplayName;
            bi.lpszTitle = displayTitle;
            bi.ulFlags = 0;
            bi.lpfn = IntPtr.Zero;
            bi.lParam = IntPtr.Zero;
            bi.iImage = IntPtr.Zero;

            // call the Windows SHBrowseForFolder api
            IntPtr pidl = IntPtr.Zero;
            pidl = SHBrowseForFolder(bi);

            // A zero PIDL means the dialog was cancelled. The display buffer is still freed, and
            // the empty string is the value callers test for.
            if (pidl.Equals(IntPtr.Zero))
            {
                Marshal.FreeHGlobal(ptrDisplayName);
                return "";
            }

            // SHGetPathFromIDList expects a buffer of at least MAX_PATH characters. It fails for a
            // virtual folder, which has no file-system path.
            IntPtr ptrPath = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);
            bool hasPath = SHGetPathFromIDList(pidl, ptrPath);

            IMalloc objIMalloc = GetSHMalloc();
            // The PIDL comes from the shell's allocator, so it is freed through that allocator's
            // IMalloc.
            objIMalloc.Free(pidl);

            // The string is copied out before ptrPath is freed below; a folder without a path
            // gives the empty string, as a cancelled dialog does.
            string path = hasPath ? Marshal.PtrToStringAuto(ptrPath) : "";

            Marshal.FreeHGlobal(ptrDisplayName);
            Marshal.FreeHGlobal(ptrPath);


            // add a backslash if missing
            if (path != "" && path.EndsWith("\\") == false)
                path += "\\";

            // A returned path always ends with a backslash, e.g. C:\Temp\.
            return path;
        }



    }



}
