/*
 * Session-bound request naming a template; the version id is nullable, so it may be left out.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Export
{
    public class ExportTemplateRequest: BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }
        public Guid? VersionId { get; set; }
    }
}
