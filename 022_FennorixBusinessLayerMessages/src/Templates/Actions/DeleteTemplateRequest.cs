/*
 * Session-bound request that names one template by id and carries nothing else.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class DeleteTemplateRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }
    }
}
