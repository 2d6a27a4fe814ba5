/*
 * Extension that connects the AppDomain's unhandled-exception event and the Windows Forms
 * thread-exception event to the log, so exceptions escaping worker threads or the UI message loop
 * are recorded.
 */
#region

using System;
using System.Windows.Forms;
using log4net;

#endregion

namespace LocalServiceManager.DelegatingHandlers
{
    internal static class UnhandledExceptionHandler
    {
        private static readonly ILog log = LogManager.GetLogger("UnhandledExceptionHandler");

        public static void RegisterUnhandledException(this AppDomain appDomain)
        {
            appDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;
        }

        private static void CurrentDomain_FirstChanceException(object sender,
            System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
        {
            log.Error(e.Exception);
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            log.Error(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed object and need not be an Exception; such values are
            // skipped without logging.
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                log.Error(exception);
            }
        }
    }
}
