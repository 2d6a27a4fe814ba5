/*
 * Web API exception filter that writes one log entry per failed action, holding the request URI,
 * the HTTP method, the action's arguments as JSON when there are any, and the exception's full
 * text. The base filter then runs unchanged, so the response produced for the error is not altered
 * here.
 */
using System;
using System.Text;
using System.Web.Http.Filters;
using log4net;
using Newtonsoft.Json;

namespace LocalServiceManager.Attributes
{
    public class ExceptionLoggingFilterAttribute : ExceptionFilterAttribute
    {
        private static ILog log = LogManager.GetLogger("ExceptionLoggingFilterAttribute");

        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var sbText = new StringBuilder();
            string parameters = null;
            sbText.AppendLine($"Request uri {actionExecutedContext.Request.RequestUri}");
            sbText.AppendLine($"HttpMethod {actionExecutedContext.Request.Method}");
            // Serializing the arguments can itself throw, for example on a cyclic object graph;
            // that error is logged on its own so the main entry is still written, just without the
            // parameters.
            try
            {
                if (actionExecutedContext.ActionContext != null &&
                    actionExecutedContext.ActionContext.ActionDescriptor != null &&
                    actionExecutedContext.ActionContext.ActionArguments != null &&
                    actionExecutedContext.ActionContext.ActionArguments.Count > 0)
                {
                    parameters = JsonConvert.SerializeObject(actionExecutedContext.ActionContext.ActionArguments);
                    if (!string.IsNullOrWhiteSpace(parameters))
                    {
                        sbText.AppendLine($"Parameters: {parameters}");
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            sbText.AppendLine(actionExecutedContext.Exception.ToString());

            log.Error(sbText.ToString());

            base.OnException(actionExecutedContext);
        }
    }
}
