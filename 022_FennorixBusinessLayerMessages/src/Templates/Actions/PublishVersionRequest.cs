/*
 * Session-bound request naming one template and one of its versions by id, and nothing else.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class PublishVersionRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }
        public Guid VersionId { get; set; }
    }
}
