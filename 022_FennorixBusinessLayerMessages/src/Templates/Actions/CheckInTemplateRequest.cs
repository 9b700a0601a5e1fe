/*
 * Session-bound request naming the template to check in, with an optional version id left null
 * when none is given.
 */
using System;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CheckInTemplateRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }

        public Guid? VersionId { get; set; }
    }
}
