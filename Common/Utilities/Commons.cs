using System;
using System.Diagnostics;

namespace Galtarix.VRS.UI.Common.Utilities
{
    public static class Commons
    {
        /// <summary>
        /// Writes an entry to the system event log under the given source; a source that is not
        /// registered, or an event log that cannot be written, is ignored.
        /// </summary>
        public static void WriteToEventLog(string eventSource, string eventMsg, EventLogEntryType eventType)
        {
            try
            {
                using (EventLog eventLog = new EventLog())
                {
                    eventLog.Source = eventSource;
                    eventLog.WriteEntry(eventMsg, eventType);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
