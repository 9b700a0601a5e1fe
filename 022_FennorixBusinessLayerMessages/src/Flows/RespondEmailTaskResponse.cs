/*
 * Serializable task response that adds the e-mail reply text and subject.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    [Serializable]
    public class RespondEmailTaskResponse : RespondTaskResponse
    {
        public string ResponseText { get; set; }
        public string Subject { get; set; }
    }
}
