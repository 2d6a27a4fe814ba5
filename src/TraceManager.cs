using System;

namespace LocalServiceManager
{
    /// <summary>
    /// Shared error tracing: the error goes to the log with its event id.
    /// </summary>
    public class TraceManager
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("TraceManager");

        public static TraceManager Current { get; } = new TraceManager();

        public void TraceError(Exception ex)
        {
            TraceError(ex, 0);
        }

        public void TraceError(Exception ex, int id)
        {
            log.Error(string.Format("Event {0}", id), ex);
        }
    }
}
