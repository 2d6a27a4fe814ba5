using System;

namespace LocalServiceManager
{
    /// <summary>
    /// Names the operation in progress (e.g. the URL being printed) in every log line written
    /// until the scope is disposed.
    /// </summary>
    public class LogicalOperationScope : IDisposable
    {
        private IDisposable context;

        public LogicalOperationScope(string operation)
        {
            context = log4net.LogicalThreadContext.Stacks["NDC"].Push(operation);
        }

        public void Dispose()
        {
            context?.Dispose();
            context = null;
        }
    }
}
