using System.Threading;
using System.Web;

namespace Fennorix.Mvc
{
    /// <summary>
    /// Runs the continuations of a request's awaits with the request's HttpContext current, as
    /// IIS's ASP.NET synchronization context does; Mono's System.Web leaves it null after an
    /// await that completed on another thread. A site installs it as each request begins.
    /// </summary>
    public sealed class RequestSynchronizationContext : SynchronizationContext
    {
        private readonly HttpContext context;

        private RequestSynchronizationContext(HttpContext context)
        {
            this.context = context;
        }

        public static void Install()
        {
            if (HttpContext.Current != null && !(Current is RequestSynchronizationContext))
            {
                SetSynchronizationContext(new RequestSynchronizationContext(HttpContext.Current));
            }
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            ThreadPool.QueueUserWorkItem(_ => Run(callback, state));
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            Run(callback, state);
        }

        public override SynchronizationContext CreateCopy()
        {
            return new RequestSynchronizationContext(context);
        }

        private void Run(SendOrPostCallback callback, object state)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            HttpContext.Current = context;
            try
            {
                callback(state);
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
