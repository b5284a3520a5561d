using System;

namespace NORLELIO.Framework.Utility
{
    /// <summary>
    /// Writes log lines.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Writes a debug line.
        /// </summary>
        void Debug(string message);

        /// <summary>
        /// Writes an information line.
        /// </summary>
        void Info(string message);

        /// <summary>
        /// Writes a warning line.
        /// </summary>
        void Warn(string message);

        /// <summary>
        /// Writes an error line with its exception.
        /// </summary>
        void Error(string message, Exception ex);
    }
}
