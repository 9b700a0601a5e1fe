/*
 * Session-bound request naming the template to check out, an optional nullable version id, and an
 * IsCompatible flag.
 */
using System;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CheckoutTemplateRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }

        public Guid? VersionId { get; set; }

        public bool IsCompatible { get; set; }
    }
}
