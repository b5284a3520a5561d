/*
 * Hands out loggers that write each line through Trace.WriteLine, prefixed with its level and
 * filed under the logger's name as the category, so the output reaches whatever listeners Trace
 * holds.
 */
using System;
using System.Diagnostics;

namespace NORLELIO.Framework.Utility
{
    /// <summary>
    /// Makes loggers.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Get a logger that writes through System.Diagnostics.Trace with the name as its category.
        /// </summary>
        public static ILogger GetLogger(string name)
        {
            return new TraceLogger(name);
        }

        private class TraceLogger : ILogger
        {
            /// <summary>
            /// The category written on each line.
            /// </summary>
            private string m_Name;

            public TraceLogger(string name)
            {
                m_Name = name;
            }

            public void Debug(string message)
            {
                Trace.WriteLine("DEBUG " + message, m_Name);
            }

            public void Info(string message)
            {
                Trace.WriteLine("INFO " + message, m_Name);
            }

            public void Warn(string message)
            {
                Trace.WriteLine("WARN " + message, m_Name);
            }

            public void Error(string message, Exception ex)
            {
                // A null exception writes just the message; otherwise a colon and the exception's
                // ToString, with its type, message and stack, follow.
                Trace.WriteLine("ERROR " + message + (ex != null ? ": " + ex : ""), m_Name);
            }
        }
    }
}
