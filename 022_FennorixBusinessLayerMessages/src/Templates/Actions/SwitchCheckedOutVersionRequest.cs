/*
 * Session-bound request naming a template, an old and a new version id, and a flag to save the old
 * version.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class SwitchCheckedOutVersionRequest : BaseRequestWithSession
    {
        public Guid TemplateId { get; set; }
        public Guid OldVersionId { get; set; }
        public Guid NewVersionId { get; set; }
        public bool SaveOldVersion { get; set; }
    }
}
