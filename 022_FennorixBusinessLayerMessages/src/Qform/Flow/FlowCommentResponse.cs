/*
 * One entry in a flow's comment history: the comment text, its author's name, a response string,
 * the step name, the date and the edit action.
 */
using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Qform.Flow
{
    public class FlowCommentResponse
    {
        public string Comment { get; set; }

        public string UserName { get; set; }

        public string Response { get; set; }

        public string FlowStepName { get; set; }

        public DateTime Date { get; set; }

        public EditActions Action { get; set; }
    }
}
