/*
 * Session-bound request naming a template; the version id is nullable, so a request may leave it
 * out.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class UndoCheckoutTemplateRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }
        public Guid? VersionId { get; set; }
    }
}
