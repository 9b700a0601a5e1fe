/*
 * Describes one step: its identifier, name and type, its data and role scope entries using
 * ScopeMessage's nested types, and its comment log flags. Both lists start null unless assigned.
 */
using static Fennorix.BusinessLayer.Messages.Templates.ScopeMessage;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared
{
    public class StepsDataDto
    {
        public System.Guid StepId { get; set; }

        public string StepName { get; set; }

        public List<ScopeMessageDataItem> StepDataScope { get; set; }

        public List<ScopeMessageRoleItem> StepRoleScope { get; set; }

        public CommentLogScopeDto CommentsScope { get; set; }

        public FennorixStepType StepType { get; set; }
    }
}
