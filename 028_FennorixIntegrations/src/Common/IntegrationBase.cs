using System;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Common
{
    /// <summary>
    /// Base of an integration façade: runs an operation and hands any failure to the
    /// integration's own HandleException, which returns the exception the caller gets.
    /// </summary>
    public abstract class IntegrationBase
    {
        protected async Task<T> RunAndHandleException<T>(Func<Task<T>> operation)
        {
            try
            {
                return await operation();
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        protected abstract Exception HandleException(Exception ex);
    }
}
