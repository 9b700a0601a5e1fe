/*
 * Names a flow and, by Guid, the template step to finalize.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class FinalizeStepsByIdMessage
    {
        public Guid FlowId { get; set; }
        public Guid TemplateStepId { get; set; }
    }
}
