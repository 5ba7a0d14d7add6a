using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Starter
{
    /// <summary>
    /// The Win32 BROWSEINFO layout that BrowseFolder.SHBrowseForFolder takes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class BrowseInfo
    {
        public IntPtr hwndOwner;
        public IntPtr pidlRoot;
        public IntPtr pszDisplayName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpszTitle;
        public int ulFlags;
        public IntPtr lpfn;
        public IntPtr lParam;
        public IntPtr iImage;
    }

    /// <summary>
    /// The COM IMalloc interface of the shell's allocator, which frees the PIDLs it hands out;
    /// declared up to Free, the last of its methods that BrowseFolder calls.
    /// </summary>
    [ComImport]
    [SuppressUnmanagedCodeSecurity]
    [Guid("00000002-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMalloc
    {
        [PreserveSig]
        IntPtr Alloc(int cb);
        [PreserveSig]
        IntPtr Realloc(IntPtr pv, int cb);
        [PreserveSig]
        void Free(IntPtr pv);
    }
}
