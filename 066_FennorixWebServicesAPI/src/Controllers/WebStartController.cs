/*
 * Starts workflows from templates. The two GetNewFlow actions load a template's start information,
 * picked by Guid or by its long correlative id, and StartFlow takes such a message back, converts
 * it to a FlowMessage and starts the flow. Each read of FlowActions builds a new helper around
 * SessionManager, and every start action returns only the new flow's FlowId.
 */
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Mvc.Actions;
using Fennorix.Web.Mvc;
using Fennorix.Web.ServicesAPI.Messages;
using System;
using System.Threading.Tasks;
using System.Web.Http;
using FlowMessage = Fennorix.BusinessLayer.Messages.Flows.FlowMessage;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebStartController : FennorixApiController
    {
        protected Fennorix.Web.Services.Mvc.FlowActions FlowActions
        {
            get
            {
                return new Fennorix.Web.Services.Mvc.FlowActions(SessionManager);
            }
        }

        [HttpGet]
        public NewFlowMessage GetNewFlowInfoCorrelativeId(long templateCorrelativeId)
        {
            // The long argument selects the correlative-id overload of GetNewFlow; GetNewFlowInfo
            // below uses the Guid overload.
            var flow = FlowActions.GetNewFlow(templateCorrelativeId);

            var result = new NewFlowMessage();
            Transformer.TransformItem(flow, result);

            return result;
        }

        [HttpGet]
        public NewFlowMessage GetNewFlowInfo(Guid templateId)
        {
            var flow = FlowActions.GetNewFlow(templateId);

            var result = new NewFlowMessage();
            Transformer.TransformItem(flow, result);

            return result;
        }

        [HttpPost]
        public async Task<Guid> StartFlow(NewFlowMessage request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var flowMessage = new FlowMessage();
            Transformer.TransformItem(request, flowMessage);

            // The cast reaches StartFlowByMessage on the Fennorix.Web.Mvc FlowActions type.
            var result = await ((Fennorix.Web.Mvc.FlowActions)FlowActions).StartFlowByMessage(flowMessage);

            return result.FlowId;
        }

        /// <summary>
        /// Accepts PUT or POST. name and description are passed straight to StartFlowNow, and
        /// description is empty when omitted.
        /// </summary>
        [HttpPut, HttpPost]
        public async Task<Guid> StartFlowNow(Guid templateId, string name, string description = "")
        {
            var result = await FlowActions.StartFlowNow(templateId, name, description);

            return result.FlowId;
        }

        [HttpPut, HttpPost]
        public async Task<Guid> StartFlowNowCorrelativeId(long templateCorrelativeId, string name, string description = "")
        {
            // The long argument selects the correlative-id overload of StartFlowNow.
            var result = await FlowActions.StartFlowNow(templateCorrelativeId, name, description);

            return result.FlowId;
        }
    }
}
