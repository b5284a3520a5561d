using System;
using System.Diagnostics;

namespace NORLELIO.Framework.Utility
{
    /// <summary>
    /// Debugging helpers.
    /// </summary>
    public static class DebuggerUtility
    {
        /// <summary>
        /// Writes the message, and the exception where there is one, through System.Diagnostics.Trace.
        /// </summary>
        public static void DebugException(string message, Exception ex)
        {
            Trace.WriteLine(ex != null ? message + ": " + ex : message);
        }
    }
}
