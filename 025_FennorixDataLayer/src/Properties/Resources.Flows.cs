namespace Fennorix.DataLayer.Properties {
    
    /// <summary>
    ///   The SQL Server statements of the flow role adapter, over the tables of db/postgresql.
    /// </summary>
    internal partial class Resources {

        /// <summary>
        /// Each property returns the resource whose key is the literal, looked up for
        /// resourceCulture. ResourceManager gives null for a missing key, so a renamed property
        /// must keep its literal in step with the resource name.
        /// </summary>
        internal static string ExcludeUnLinkedOutstandingFlowRolesSql {
            get {
                return ResourceManager.GetString("ExcludeUnLinkedOutstandingFlowRolesSql", resourceCulture);
            }
        }

        internal static string TemplateRoleSql {
            get {
                return ResourceManager.GetString("TemplateRoleSql", resourceCulture);
            }
        }

        internal static string IncludeUnLinkedRolesSql {
            get {
                return ResourceManager.GetString("IncludeUnLinkedRolesSql", resourceCulture);
            }
        }

        internal static string FlowRoleSql {
            get {
                return ResourceManager.GetString("FlowRoleSql", resourceCulture);
            }
        }

        internal static string FlowRoleMemberSql {
            get {
                return ResourceManager.GetString("FlowRoleMemberSql", resourceCulture);
            }
        }

        internal static string FlowRoleMemberAssociationSql {
            get {
                return ResourceManager.GetString("FlowRoleMemberAssociationSql", resourceCulture);
            }
        }

        internal static string FlowRoleHistorySql {
            get {
                return ResourceManager.GetString("FlowRoleHistorySql", resourceCulture);
            }
        }

        internal static string UpdateFlowRoleHistorySql {
            get {
                return ResourceManager.GetString("UpdateFlowRoleHistorySql", resourceCulture);
            }
        }

        internal static string UpdateFlowRoleHistoryValuesSql {
            get {
                return ResourceManager.GetString("UpdateFlowRoleHistoryValuesSql", resourceCulture);
            }
        }
    }
}
