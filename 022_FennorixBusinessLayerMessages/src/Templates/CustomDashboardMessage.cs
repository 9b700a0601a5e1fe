/*
 * Carries one dashboard as a session request tied to its package through IPackageRequest: its
 * name, layout and flags, plus a list of role permissions, each for one dashboard operation.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A dashboard of a package, or a user's own dashboard when MemberId is set.
    /// </summary>
    [Serializable]
    public class CustomDashboardMessage : BaseRequestWithSession, IPackageRequest
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public CustomDashboardLayout Layout { get; set; }
        public bool RestrictPermissions { get; set; }
        public bool IsHighlight { get; set; }
        /// <summary>
        /// Implements IPackageRequest's package id.
        /// </summary>
        public Guid PackageId { get; set; }
        public Guid MemberId { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null unless the caller sets it.
        /// </summary>
        public List<CustomDashboardPermissionMessage> Permissions { get; set; }
    }
}
