using System.Threading;
using System.Web;

namespace Fennorix.Web.Mvc.Site
{
    /// <summary>
    /// Mono's ASP.NET gives a request no synchronization context, so after an await an async
    /// action went on without its HttpContext (session, user, view lookup). This context runs
    /// each continuation of the request on the thread pool with the request's HttpContext, as
    /// IIS's ASP.NET context does.
    /// </summary>
    public sealed class RequestSynchronizationContext : SynchronizationContext
    {
        private readonly HttpContext context;

        public RequestSynchronizationContext(HttpContext context)
        {
            this.context = context;
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            ThreadPool.QueueUserWorkItem(_ => Send(callback, state));
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            var previousContext = Current;
            var previousHttpContext = HttpContext.Current;
            SetSynchronizationContext(this);
            HttpContext.Current = context;
            try
            {
                callback(state);
            }
            finally
            {
                HttpContext.Current = previousHttpContext;
                SetSynchronizationContext(previousContext);
            }
        }
    }
}
