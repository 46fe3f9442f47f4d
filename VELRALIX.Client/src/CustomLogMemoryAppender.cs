/*
 * Stores log4net events in memory under a fixed name and raises Updated after each one is stored;
 * GetMemoryAppender tests whether a given appender carries that name.
 */
using log4net;
using log4net.Appender;
using log4net.Core;
using System;

namespace VELRALIX.Client
{
    public class CustomLogMemoryAppender : MemoryAppender
    {
        private const string SERVICE_NAME = "CustomMemoryAppender";

        public event EventHandler Updated;

        public CustomLogMemoryAppender()
        {
            Name = SERVICE_NAME;
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            base.Append(loggingEvent);
            // Raised only after base.Append, so handlers already find the new event in the stored
            // events.
            Updated?.Invoke(this, new EventArgs());
        }

        public static bool GetMemoryAppender(IAppender appender)
        {
            // A null or empty Name gives false rather than throwing.
            if (!string.IsNullOrEmpty(appender.Name) && appender.Name.Equals(SERVICE_NAME))
            {
                return true;
            }

            return false;
        }
    }
}
