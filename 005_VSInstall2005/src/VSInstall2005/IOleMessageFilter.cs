/*
 * Declares the COM message-filter interface for managed use. The GUID and the IUnknown-based
 * layout tie it to the system definition, so the three methods must keep this order.
 */
using System.Runtime.InteropServices;
using System;
namespace VSInstall2005
{
    /// <summary>
    /// Provides methods that allow an OLE application to control 
    /// concurrency issues.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("00000016-0000-0000-C000-000000000046")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleMessageFilter
    {
        /// <summary>
        /// PreserveSig hands the int result straight back to COM instead of mapping it to or from
        /// exceptions.
        /// </summary>
        [PreserveSig]
        int HandleInComingCall(
            int dwCallType,
            IntPtr hTaskCaller,
            int dwTickCount,
            IntPtr lpInterfaceInfo);
        [PreserveSig]
        int RetryRejectedCall(
            IntPtr hTaskCallee,
            int dwTickCount,
            int dwRejectType);
        [PreserveSig]
        int MessagePending(
            IntPtr hTaskCallee,
            int dwTickCount,
            int dwPendingType);
    }
}
