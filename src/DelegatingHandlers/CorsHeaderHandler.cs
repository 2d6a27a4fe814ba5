using System;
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
            return base.SendAsync(request, cancellationToken).ContinueWith(task =>
            {
                var response = task.Result;

                var headers = request.Headers.SelectMany(h => h.Value, (h, v) => new {h, v})
                    .Where(e => string.Equals(e.h.Key, "Access-Control-Request-Headers",
                        StringComparison.OrdinalIgnoreCase)).Select(e => e.v).ToArray();

                if (headers.Any())
                {
                    response.Headers.Add("Access-Control-Allow-Headers", headers);
                }

                response.Headers.Add("Access-Control-Allow-Origin", "*");
                response.Headers.Add("Access-Control-Request-Method", "POST,GET,PUT,DELETE,OPTIONS");
                response.Headers.Add("Access-Control-Allow-Credentials", "true");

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
