using Qframework.BackEnd.Messages;
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Lists security roles; with every field left at its default, disabled roles and system roles
    /// are excluded and no type or name filter applies.
    /// </summary>
    [Serializable]
    public class SecurityRoleListRequest : BaseRequestWithSession
    {
        /// <summary>
        /// Serialized as an XML attribute; false, the default, hides disabled roles.
        /// </summary>
        bool _includeDisabled;
        /// <summary>
        /// Should disabled security roles be returned. True = return all security roles, even disabled security roles
        /// </summary>
        [XmlAttribute]
        public bool IncludeDisabled
        {
            get
            {
                return _includeDisabled;
            }
            set
            {
                _includeDisabled = value;
            }
        }

        /// <summary>
        /// Null means roles of every type are returned.
        /// </summary>
        Qframework.Common.SecurityRoleType? _roleType;
        /// <summary>
        /// An optional role type to use to limit the returned result set
        /// </summary>
        public Qframework.Common.SecurityRoleType? RoleType
        {
            get
            {
                return _roleType;
            }
            set
            {
                _roleType = value;
            }
        }

        /// <summary>
        /// Serialized as an XML attribute; false, the default, returns only custom roles.
        /// </summary>
        bool _includeSystemRoles;
        /// <summary>
        /// Should system security roles be returned. True = return all security roles, even system security roles. System security roles are flagged as being a system role and not a custom developer role
        /// </summary>
        [XmlAttribute]
        public bool IncludeSystemRoles
        {
            get
            {
                return _includeSystemRoles;
            }
            set
            {
                _includeSystemRoles = value;
            }
        }

        /// <summary>
        /// Matched against role names using FilterOperator; null applies no name filter.
        /// </summary>
        string _filterName;
        /// <summary>
        /// The name of the security roles to return in the list
        /// </summary>
        public string FilterName
        {
            get
            {
                return _filterName;
            }
            set
            {
                _filterName = value;
            }
        }

        /// <summary>
        /// Null leaves the operator unset; the comparison chosen for FilterName depends on the
        /// receiving side.
        /// </summary>
        Qframework.Common.ListFilterOperator? _filterOperator;
        /// <summary>
        /// The filter operator to use when comparing the FilterName
        /// </summary>
        public Qframework.Common.ListFilterOperator? FilterOperator
        {
            get
            {
                return _filterOperator;
            }
            set
            {
                _filterOperator = value;
            }
        }

    }
}
