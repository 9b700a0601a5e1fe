using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A list view of a package, or a user's own view when ListOwner is set: its columns, sorting,
    /// filters, actions and paging.
    /// </summary>
    [Serializable]
    public class TemplateViewMessage : BaseRequestWithSession, IComparable<TemplateViewMessage>, IPackageRequest
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public List<ColumnAppearance> Columns { get; set; }
        public List<SortCondition> SortConditions { get; set; }
        public List<FilterCondition> FilterConditions { get; set; }
        public FilterExpression FilterExpression { get; set; }
        public List<ParameterCondition> ParameterConditions { get; set; }
        public List<Guid> CustomActions { get; set; }
        public List<PackageItemPermissionMessage> Permissions { get; set; }
        public int PageSize { get; set; }
        public int PageButtonCount { get; set; }
        /// <summary>
        /// Guid.Empty means no owner, so the view belongs to the package rather than to a user.
        /// </summary>
        public Guid ListOwner { get; set; }
        public ViewType ListType { get; set; }
        public Guid PackageId { get; set; }
        public long PackageCorrelativeId { get; set; }
        public Guid ListId { get; set; }
        public bool IsHighlightView { get; set; }
        public bool IsSystemView { get; set; }
        public bool RestrictPermissions { get; set; }
        public bool PerformRecursiveQuery { get; set; }

        /// <summary>
        /// Orders views by Name with the current culture's string comparison. A null Name on this
        /// view, or a null other, throws NullReferenceException. A null other.Name sorts before any
        /// name.
        /// </summary>
        public int CompareTo(TemplateViewMessage other)
        {
            return Name.CompareTo(other.Name);
        }
    }
}
