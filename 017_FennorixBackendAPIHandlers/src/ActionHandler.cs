/*
 * Gives each HTTP request its own business-action pipeline variables for the length of the call. A
 * fresh Guid is stored as a request property and also keys a new entry in the shared variable
 * store, so later code can find that entry from the request; the entry is released once the inner
 * handlers finish.
 */
#region

using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Qframework.BackEnd.BusinessActions;

using Fennorix.Common;

#endregion

namespace Fennorix.Backend.API.Handlers
{
    public class ActionHandler : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var guid = Guid.NewGuid();

            // Add throws if the request already carries this key, so the handler expects to run
            // once per request.
            request.Properties.Add(ActionConstants.BusinessActionPipelineVariablesKey, guid);
            BusinessActionPipelineVariables.AddNew(guid);
            // The tenant of a call that opens no session is its TenantId header; a session sets its own.
            PipelineVariablesHelper.GetVariables(request)["TenantId"] = PipelineVariablesHelper.GetHeaderGuid(request, "TenantId").ToString();

            try
            {
                return await base.SendAsync(request, cancellationToken);
            }
            finally
            {
                // This runs in finally, so the entry is released even when an inner handler throws
                // or the call is cancelled.
                BusinessActionPipelineVariables.Release(guid);
            }
        }
    }
}
