using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// Runs the program as Program.Main does (log4net, then MainForm on an STA thread with its
    /// message loop), listening on the port of this assembly's App.config.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public const string BaseUrl = "http://localhost:18088/LocalServiceManager/LocalApi/";

        private readonly Thread uiThread;
        private MainForm mainForm;

        public ProgramFixture()
        {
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
