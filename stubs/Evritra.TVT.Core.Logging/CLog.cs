// Stand-in for the maker's logging library (Evritra.TVT.Core.Logging), which can't be had here:
// CLog writes each exception as one line to the trace listeners.
using System;
using System.Diagnostics;

namespace Evritra.TVT.Core.Logging
{
    /// <summary>
    /// Writes the exceptions that the tile logs.
    /// </summary>
    public static class CLog
    {
        /// <summary>
        /// Writes one line with the message, the method that threw and the exception's type.
        /// </summary>
        public static void writeException(string message, string site, Exception exception)
        {
            Trace.WriteLine(string.Format("{0:u} {1} in {2}: {3}", DateTime.Now, exception == null ? null : exception.GetType().Name, site, message));
        }
    }
}
