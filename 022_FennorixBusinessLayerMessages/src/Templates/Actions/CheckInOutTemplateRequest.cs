/*
 * Session-bound request naming a template, an optional version id that may be null, and an
 * IsCompatible flag.
 */
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;
using System;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CheckInOutTemplateRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }

        public Guid? VersionId { get; set; }

        public bool IsCompatible { get; set; }
    }
}
