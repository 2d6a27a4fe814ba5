using System;
using System.Net;
using System.Text;

namespace LocalServiceManager.SISSWebClient
{
    /// <summary>
    /// Posts the SOAP envelopes to the SISS middleware and the SISSWay gateway. The envelopes
    /// declare ISO-8859-1, so the text is sent in that encoding; every request gives up after the
    /// timeout.
    /// </summary>
    public class SISSWebClient : WebClient
    {
        private readonly int timeoutSeconds;

        public SISSWebClient(int timeoutSeconds)
        {
            this.timeoutSeconds = timeoutSeconds;
            Encoding = Encoding.GetEncoding("ISO-8859-1");
            Headers[HttpRequestHeader.ContentType] = "text/xml; charset=ISO-8859-1";
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = timeoutSeconds * 1000;
            return request;
        }
    }
}
