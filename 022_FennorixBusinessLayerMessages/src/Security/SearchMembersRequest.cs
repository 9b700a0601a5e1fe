using System;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;

/// <summary>
/// Support for Users, Groups and Organization related messages.
/// </summary>
namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Search for members in the system.
    /// </summary>
    [Serializable]
    public class SearchMembersRequest : BaseRequestWithSession, IOrganizationNodeRequest
    {
        /// <summary>
        /// Gets or sets the ID of organization unit to search in.
        /// </summary>
        public Guid NodeId { get; set; }
        /// <summary>
        /// Gets or sets the name of the member to search for.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the logon of the member to search for.
        /// </summary>
        public string Logon { get; set; }
        /// <summary>
        /// Gets or sets whether to use like or equals when searching.
        /// </summary>
        public bool UseLike { get; set; }
        /// <summary>
        /// Amount of result to return.
        /// </summary>
        public int Amount { get; set; }
    }
}
