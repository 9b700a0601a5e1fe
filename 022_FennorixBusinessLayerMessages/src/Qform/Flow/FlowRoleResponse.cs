/*
 * Describes a role in a flow by its identifier, name, scope and members; Members starts as an
 * empty list.
 */
#region

using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Qform.Organization;
using static Fennorix.BusinessLayer.Messages.Templates.ScopeMessage;
using Qframework.Common;

#endregion

namespace Fennorix.BusinessLayer.Messages.Qform.Flow
{
    public class FlowRoleResponse
    {
        #region Public Properties

        public Guid Id { get; set; }

        public ItemScope Scope { get; set; }

        public List<RoleMemberResponse> Members { get; set; } = new List<RoleMemberResponse>();

        public string Name { get; set; }

        /// <summary>
        /// This only records a flag; nothing in this class limits Members to one entry when it is
        /// false.
        /// </summary>
        public bool AllowsMultipleMembers { get; set; }
        #endregion
    }
}
