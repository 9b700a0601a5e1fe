using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class TemplateWorkletRequest : BaseRequestWithSession
    {
        /// <summary>
        /// No check here rejects Guid.Empty.
        /// </summary>
        public Guid WorkletId { get; set; }
    }
}
