using System;
using System.Configuration;
using System.Reflection;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// Runs the program as Program.Main does (log4net, then MainForm on an STA thread with its
    /// message loop), on a free port written into this assembly's config file first.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        private readonly Thread uiThread;
        private MainForm mainForm;

        public ProgramFixture()
        {
            int port = TestWebServer.FreePort();
            // The program reads its port from appSettings (here those of this test assembly):
            // the value is set in Mono's cached configuration, which every read goes through.
            object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var configuration = (Configuration)configSystem.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(configSystem);
            configuration.AppSettings.Settings.Remove("LocalServiceManagerEndPointPort");
            configuration.AppSettings.Settings.Add("LocalServiceManagerEndPointPort", port.ToString());
            BaseUrl = "http://localhost:" + port + "/LocalServiceManager/LocalApi/";

            log4net.Config.XmlConfigurator.Configure();
            var started = new ManualResetEventSlim();
            Exception failure = null;
            uiThread = new Thread(() =>
            {
                try
                {
                    mainForm = new MainForm();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                started.Set();
                if (mainForm != null)
                    Application.Run(mainForm);
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            started.Wait();
            if (failure != null)
                throw failure;
            Client = new HttpClient { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromMinutes(2) };
        }

        public string BaseUrl { get; }

        public HttpClient Client { get; }

        /// <summary>POSTs a JSON body (or none) to a route of the local API.</summary>
        public HttpResponseMessage Post(string route, string json = null) =>
            Client.PostAsync(route, new StringContent(json ?? "", Encoding.UTF8, "application/json")).Result;

        public void Dispose()
        {
            mainForm?.BeginInvoke(new Action(() => mainForm.Close()));
            uiThread.Join(TimeSpan.FromSeconds(10));
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
}
