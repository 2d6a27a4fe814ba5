/*
 * Checks the small routes the program answers on its local HTTP endpoint, through the shared
 * ProgramFixture client, and the cross-origin rule that only listed browser origins may call it.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

namespace LocalServiceManager.Tests
{
    [Collection("Program")]
    public class LocalApiTests
    {
        private readonly ProgramFixture program;

        public LocalApiTests(ProgramFixture program) { this.program = program; }

        [Fact]
        public void PingAnswersTrueOnBothRoutes()
        {
            Assert.Equal("true", program.Post("Ping").Content.ReadAsStringAsync().Result);
            Assert.Equal("true", program.Post("LSM/Ping").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void GetWorkStationIdAnswersTheMachineName()
        {
            // The body is a JSON string, hence the surrounding quotes.
            Assert.Equal("\"" + System.Environment.MachineName + "\"", program.Post("LSM/GetWorkStationId").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void OnlyTheAllowedOriginsMayCallFromABrowser()
        {
            // Builds a form-encoded CheckPin request with the Origin and
            // Access-Control-Request-Method headers a browser sends, so the same shape serves both
            // the refused POST and the preflight.
            HttpResponseMessage Send(HttpMethod method, string origin)
            {
                var request = new HttpRequestMessage(method, "CheckPin") { Content = new StringContent("Pin=1234") };
                request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                request.Headers.Add("Origin", origin);
                request.Headers.Add("Access-Control-Request-Method", "POST");
                return program.Client.SendAsync(request).Result;
            }

            HttpResponseMessage refused = Send(HttpMethod.Post, "http://other.example");
            Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
            Assert.False(refused.Headers.Contains("Access-Control-Allow-Origin"));

            // An OPTIONS preflight from an allowed origin answers 204, echoes that origin and
            // lists POST among the allowed methods.
            HttpResponseMessage preflight = Send(HttpMethod.Options, "http://portal.example");
            Assert.Equal(HttpStatusCode.NoContent, preflight.StatusCode);
            Assert.Equal("http://portal.example", preflight.Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Contains("POST", preflight.Headers.GetValues("Access-Control-Allow-Methods").Single());
        }
    }
}
