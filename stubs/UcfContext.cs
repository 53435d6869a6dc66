// Stand-in for the HSUCF framework's application context (HSUCF.WPF.Core), which no registry serves.
// Log lines go to System.Diagnostics.Trace, where the host attaches its listeners.
using System;
using System.Diagnostics;
using HSUCF.Communication;

namespace HSUCF.WPF.Core
{
    public static class UcfContext
    {
        private static readonly T2Connection t2 = new T2Connection();
        private static string user = string.Empty;

        /// <summary>
        /// The T2 connection; it is Connected once the host attaches a server to it.
        /// </summary>
        public static T2Connection T2
        {
            get { return t2; }
        }

        public static void SetUser(string account)
        {
            user = account;
        }

        public static void LogInfo(string message)
        {
            Trace.TraceInformation("[{0}] {1}", user, message);
        }

        public static void LogError(string message)
        {
            Trace.TraceError("[{0}] {1}", user, message);
        }

        public static void LogException(Exception ex)
        {
            LogError(ex.ToString());
        }
    }
}
