/*
 * Names the DTE ProgIDs used to reach Visual Studio automation and supplies a COM message filter
 * for the calling thread. Register installs a new filter and Revoke clears it. While the filter is
 * installed, a call that a busy server answers with retry-later is retried at once, and other
 * rejections are cancelled.
 */
using System;
using System.Runtime.InteropServices;
namespace VSInstall2005
{
    /// <summary>
    /// Of these ProgIDs, Main only uses VS2005.
    /// </summary>
    internal class VSProgID
    {
        internal const string VS2002 = "VisualStudio.DTE.7";
        internal const string VS2003 = "VisualStudio.DTE.7.1";
        internal const string VS2005 = "VisualStudio.DTE.8.0";
        internal const string VS2008 = "VisualStudio.DTE.9.0";
    }

    /// <summary>
    /// Implements IOleMessageFilter interface, to solve 
    /// unwanted RPC errors in NDP2.0 Beta 2
    /// </summary>
    internal class MessageFilter : IOleMessageFilter
    {
        [DllImport("Ole32.dll")]
        private static extern int CoRegisterMessageFilter(
                                IOleMessageFilter newfilter, 
                                out IOleMessageFilter oldfilter);

        public static void Register()
        {
            IOleMessageFilter newFilter = new MessageFilter();
            IOleMessageFilter oldFilter = null;
            // Registration applies to the calling thread only; the previous filter and the result
            // code that come back are not kept.
            CoRegisterMessageFilter(newFilter, out oldFilter);
        }

        public static void Revoke()
        {
            IOleMessageFilter oldFilter = null;
            // Passing null removes whatever filter the thread has, rather than putting back the
            // earlier one.
            CoRegisterMessageFilter(null, out oldFilter);
        }
        #region IOleMessageFilter Members

        // Handle incoming thread requests.
        int IOleMessageFilter.HandleInComingCall(
                                  int dwCallType,
                                  System.IntPtr hTaskCaller,
                                  int dwTickCount,
                                  System.IntPtr lpInterfaceInfo)
        {
            //Return the flag SERVERCALL_ISHANDLED.
            return 0;
        }

        // Thread call was rejected, so try again.
        int IOleMessageFilter.RetryRejectedCall(
                               System.IntPtr hTaskCallee,
                               int dwTickCount,
                               int dwRejectType)
        {
            // Any other reject type returns -1, so COM gives up and the caller sees the rejection
            // as an error.
            if (dwRejectType == 2)
            // flag = SERVERCALL_RETRYLATER.
            {
                // Retry the thread call immediately if return >=0 & 
                // <100.
                return 99;
            }
            // Too busy; cancel call.
            return -1;
        }

        int IOleMessageFilter.MessagePending(
                               System.IntPtr hTaskCallee,
                               int dwTickCount, int dwPendingType)
        {
            //Return the flag PENDINGMSG_WAITDEFPROCESS.
            return 2;
        }

        #endregion
    }
}
