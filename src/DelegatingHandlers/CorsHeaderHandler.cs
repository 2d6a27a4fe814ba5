/*
 * Message handler that answers with 403 when a request's origin is not listed in the
 * AllowedOrigins app setting, and adds CORS headers to every other response. The origin check runs
 * before the inner pipeline is reached. Header decoration runs in a continuation after the inner
 * handlers produce the response.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace LocalServiceManager.DelegatingHandlers
{
    public class CorsHeaderHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            // A browser names the calling page's origin: only those listed in appSettings "AllowedOrigins"
            // (comma separated) may call the API; requests without an origin are not from a web page.
            string origin = request.Headers.Contains("Origin") ? request.Headers.GetValues("Origin").First() : null;
            // When the setting is missing, the empty string splits into a single empty entry, so
            // every request that carries an Origin header gets 403.
            if (origin != null && !(ConfigurationManager.AppSettings["AllowedOrigins"] ?? "").Split(',')
                    .Any(o => string.Equals(o.Trim(), origin, StringComparison.OrdinalIgnoreCase)))
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Forbidden));
            }

            return base.SendAsync(request, cancellationToken).ContinueWith(task =>
            {
                // task.Result rethrows if the inner handlers faulted, so a failed request gets no
                // CORS headers here.
                var response = task.Result;

                // Each requested header value is echoed back as allowed; a preflight asking for
                // Content-Type, X-App is granted exactly those.
                var headers = request.Headers.SelectMany(h => h.Value, (h, v) => new {h, v})
                    .Where(e => string.Equals(e.h.Key, "Access-Control-Request-Headers",
                        StringComparison.OrdinalIgnoreCase)).Select(e => e.v).ToArray();

                if (headers.Any())
                {
                    response.Headers.Add("Access-Control-Allow-Headers", headers);
                }

                if (origin != null)
                {
                    response.Headers.Add("Access-Control-Allow-Origin", origin);
                    response.Headers.Add("Vary", "Origin");
                }
                response.Headers.Add("Access-Control-Allow-Methods", "POST,GET,PUT,DELETE,OPTIONS");
                response.Headers.Add("Access-Control-Allow-Credentials", "true");

                // Preflight OPTIONS requests get 204, an empty body and the private-network
                // header, whatever the inner pipeline returned.
                if (request.Method == HttpMethod.Options)
                {
                    response.StatusCode = HttpStatusCode.NoContent;
                    response.Headers.Add("Access-Control-Allow-Private-Network", "true");

                    response.Content = new ByteArrayContent(new byte[] { });
                }


                return response;
            });
        }
    }
}
