/*
 * Session-bound request that names one template by id and nothing more.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class UnpublishTemplateRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }
    }
}
