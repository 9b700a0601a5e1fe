/*
 * Names a flow and, by name, the template step to finalize.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class FinalizeStepsByNameMessage
    {
        public Guid FlowId { get; set; }
        public string TemplateStepName { get; set; }
    }
}
