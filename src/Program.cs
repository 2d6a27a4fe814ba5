/*
 * Starts the application. It sets up logging and a global exception handler, makes sure the common
 * and per-user data folders exist, and closes every other running process with the same name. Only
 * if all of them close does it apply the optional zone registry change (EnableCrossDomainIE app
 * setting) and the optional URL reservation (enableport argument), then run MainForm. Otherwise it
 * logs, shows an error and exits.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Web.Http;
using System.Windows.Forms;
using log4net;
using LocalServiceManager;
using Microsoft.Win32;
using PrescriptionHelper;
using SignHelper.NET4;

namespace LocalServiceManager
{
  static class Program
  {
    private static readonly log4net.ILog log =
        log4net.LogManager.GetLogger("LSM");
    /// <summary>
    /// Punto di ingresso principale dell'applicazione.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // Logging is configured first so every later step, including failures, can be logged.
      log4net.Config.XmlConfigurator.Configure();
      log.DebugFormat("Avviato LocalServiceManager {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

      DelegatingHandlers.UnhandledExceptionHandler.RegisterUnhandledException(AppDomain.CurrentDomain);

      // Settings files are read from and written into these folders, so both are created before
      // the main form runs.
      CreateDirectory(Helpers.GetCommonApplicationDataPath());
      CreateDirectory(Helpers.GetApplicationDataPath());

      
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      if (KillOldRunningLSM())
      {
        bool isEnableCrossDomainIE = false;
        // A missing or unparsable value leaves the flag false, so the registry changes only when
        // the setting reads true.
        bool.TryParse(ConfigurationManager.AppSettings["EnableCrossDomainIE"], out isEnableCrossDomainIE);
        if (isEnableCrossDomainIE) { 
            EnableCrossDomainIE();
        }

        // The argument is matched case-insensitively, so EnablePort or ENABLEPORT also trigger the
        // URL reservation.
        if (args != null && args.Contains("enableport", StringComparer.CurrentCultureIgnoreCase))
        {
            EnablePort();
        }

        Application.Run(new MainForm());
      }
      else
      {
        log.Warn("E' in utilizzo un altro LSM. l'applicazione corrente viene chiusa.");
        MessageBox.Show("E' in utilizzo un altro LSM. l'applicazione corrente viene chiusa.", "LSM Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        System.Windows.Forms.Application.Exit();
      }
    }

    private static void CreateDirectory(string dirName)
    {
        if (!Directory.Exists(dirName))
        {
            Directory.CreateDirectory(dirName);
        }
    }

    /// <summary>
    /// Returns true when no other process with this name runs or every one was closed. Because of
    /// the &amp;&amp; short-circuit, after the first failure the remaining processes are not
    /// attempted and the result stays false.
    /// </summary>
    private static bool KillOldRunningLSM()
    {
      Process current = Process.GetCurrentProcess();
      bool result = true;
      Process[] processes = Process.GetProcessesByName(current.ProcessName);
      if (processes != null && processes.Length > 0)
      {
        var runningProcesses = processes.Where(p => p.Id != current.Id).ToArray();
        if (runningProcesses != null && runningProcesses.Length > 0)
        {
          foreach (var process in runningProcesses)
          {
            result = result && KillProcess(process);
          }
        }
      }
      return result;
    }

    private static bool KillProcess(Process runningProcess)
    {
      bool result = false;
      try
      {
        // A process that is null or has already exited counts as gone, so it does not block startup;
        // one that cannot be looked at (another user's) counts as a failure.
        if (runningProcess != null && !runningProcess.HasExited)
        {
          runningProcess.Kill();
          // Waits at most 10000 ms; a process still alive after that counts as a failure.
          result = runningProcess.WaitForExit(10000);
        }
        else
          result = true;
      }
      catch (Exception ex)
      {
        log.Error(ex);
        result = false;
      }

      return result;
    }

    private static void EnablePort()
    {
        try
        {
            // Any failure is logged and shown, but startup still goes on to the main form.
            Helpers.RegisterUrlForEveryone(Helpers.GetLocalServiceManagerReservedEndPoint());
        }
        catch (Exception ex)
        {
            log.Error(ex);
            MessageBox.Show(ex.Message);
        }
    }
    /// <summary>
    /// Writes the same DWORD value into zone keys 1 and 2 under the current user's Internet
    /// Settings. Each zone is tried separately, so a failure on one does not stop the other.
    /// </summary>
    private static void EnableCrossDomainIE()
    {
      try
      {
        using (RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\1"))
          myKey.SetValue("1406", "0", RegistryValueKind.DWord);
      }
      catch (Exception ex)
      {
          log.Warn("Impossibile abilitare cross domain per \"Intranet\"");
          log.Error(ex);
      }

      try
      {
        using (RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2"))
          myKey.SetValue("1406", "0", RegistryValueKind.DWord);
      }
      catch (Exception ex)
      {
          log.Warn("Impossibile abilitare cross domain per \"Attendibili\"");
          log.Error(ex);
      }
    }
  }
}
