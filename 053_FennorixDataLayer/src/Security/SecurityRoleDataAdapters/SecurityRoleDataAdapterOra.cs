/*
 * Reads security roles from an Oracle database by building SQL text that splices in the tenant id,
 * the package or node id and escaped operation names. It also writes and deletes rows of the role
 * security history table. The two used-roles lookups each join two queries with UNION, pass the
 * reader to a loader method and dispose the reader in a finally block. GetRoles encodes a
 * SecurityRoleType as four flag columns and decodes it back with the same precedence. TenantId
 * scopes every statement, and EscapeLiteral doubles the single quotes of every operation name that
 * is placed inside a quoted literal.
 */
using Qframework.Common;
using Qframework.Common.Collections;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using System;
using System.Collections.Generic;
using System.Data;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
	public class SecurityRoleDataAdapterOra : SecurityRoleDataAdapter
	{
        #region SecurityRoleDataAdapter

        /// <summary>
        /// Retrieves Roles used for given Package from database.
        /// </summary>
        /// <param name="packageId">The specific Package</param>
        /// <param name="operationsToRetrieve">List of operations for given Package for which to retrieve Roles</param>
        /// <param name="context">The necessary security and audit information.</param>
        /// <returns>List of Roles</returns>
        public override List<SecurityRole> GetPackageUsedRoles(Guid packageId, List<string> operationsToRetrieve, DataAccessContext context)
        {
            // Declared outside the try so that the finally block can reach it, whether or not the
            // query ran.
            IDataReader reader = null;
            string operationClause;
            // A null or empty operation list is rejected with a TechnicalException before any SQL
            // runs, because the IN list below would otherwise have no entries.
            if (operationsToRetrieve != null && operationsToRetrieve.Count > 0)
            {
                // Each name has its quotes doubled by EscapeLiteral before DistinctCollection and
                // its Join build the body of the list, which is then wrapped in ('...') for the IN
                // predicate. For example, the name O'Neil enters the SQL as O''Neil.
                operationClause = "('" + new DistinctCollection<string>(operationsToRetrieve.ConvertAll(EscapeLiteral)).Join(", ", "','") + "') \n";
            }
            else
            {
                throw new TechnicalException(Fennorix.DataLayer.Properties.Resources.OperationsForPackageNotSpecified);
            }

            try
            {
                // First half: roles that have an allowed, open (ENDDATE null) operation assignment
                // in this tenant whose operation name is not among the names allowed for this
                // package path. This half does not use operationClause. Because of the LEFT JOIN,
                // an assignment with no matching operation row has a null name, and NOT IN on a
                // null is never true, so such rows are dropped.
                string globalRolesQuery = @"SELECT SECURITY_ROLES.*
                             FROM SECURITY_PACKAGE_OPERATION_ROLES
                                INNER JOIN SECURITY_ROLES ON SECURITY_PACKAGE_OPERATION_ROLES.SECURITYROLE_ID = SECURITY_ROLES.SECURITYROLE_ID
                                LEFT JOIN SECURITY_PACKAGE_OPERATION so ON SECURITY_PACKAGE_OPERATION_ROLES.OPERATION_ID = so.OPERATION_ID 

                             WHERE SECURITY_PACKAGE_OPERATION_ROLES.TENANT_ID = '" + TenantId + "' AND SECURITY_ROLES.TENANT_ID = '" + TenantId + @"'
                               AND SECURITY_PACKAGE_OPERATION_ROLES.ALLOWED = 1 AND SECURITY_PACKAGE_OPERATION_ROLES.ENDDATE IS NULL AND so.OPERATIONNAME NOT IN
                             (
                             SELECT so.OPERATIONNAME
                                            FROM
                             SECURITY_PACKAGE_OPERATION_ROLES
                                   LEFT JOIN SECURITY_PACKAGE_OPERATION so ON SECURITY_PACKAGE_OPERATION_ROLES.OPERATION_ID = so.OPERATION_ID 
                                            WHERE
                                                SECURITY_PACKAGE_OPERATION_ROLES.PACKAGEPATH_ID = '" + packageId + @"'
                                                AND SECURITY_PACKAGE_OPERATION_ROLES.TENANT_ID = '" + TenantId + @"'
                                                AND SECURITY_PACKAGE_OPERATION_ROLES.ALLOWED = 1)";

                // Second half: distinct roles on allowed, open assignments whose operation name is
                // allowed on this package path and is also listed in operationClause. It is
                // further limited to element rows whose PATH_INSUBTREE equals the lowercased
                // package id.
                string packageUsedRolesQuery = @"SELECT UNIQUE SECURITY_ROLES.* 
                                     FROM SECURITY_PACKAGE_OPERATION_ROLES
                                                        INNER JOIN SECURITY_ROLES ON SECURITY_PACKAGE_OPERATION_ROLES.SECURITYROLE_ID = SECURITY_ROLES.SECURITYROLE_ID
                                                        LEFT JOIN SECURITY_PACKAGE_OPERATION so ON SECURITY_PACKAGE_OPERATION_ROLES.OPERATION_ID = so.OPERATION_ID
                                                        LEFT JOIN ELEMENT EL ON EL.ELEMENT_ID = SECURITY_PACKAGE_OPERATION_ROLES.PACKAGEPATH_ID                
                                     WHERE
                                     SECURITY_PACKAGE_OPERATION_ROLES.TENANT_ID = '" + TenantId + "' AND SECURITY_ROLES.TENANT_ID = '" + TenantId + @"'
                                       AND SECURITY_PACKAGE_OPERATION_ROLES.ALLOWED = 1 AND SECURITY_PACKAGE_OPERATION_ROLES.ENDDATE IS NULL
            and so.OPERATIONNAME IN 
            (
            SELECT so.OPERATIONNAME
                           FROM
            SECURITY_PACKAGE_OPERATION_ROLES
                  INNER JOIN SECURITY_PACKAGE_OPERATION so ON SECURITY_PACKAGE_OPERATION_ROLES.OPERATION_ID = so.OPERATION_ID
                           WHERE
                               SECURITY_PACKAGE_OPERATION_ROLES.PACKAGEPATH_ID = '" + packageId + @"'
                               AND SECURITY_PACKAGE_OPERATION_ROLES.TENANT_ID = '" + TenantId + @"'
                               AND SECURITY_PACKAGE_OPERATION_ROLES.ALLOWED = 1)
            AND so.OPERATIONNAME IN " + operationClause + @"
            AND EL.PATH_INSUBTREE = lower('" + packageId + "') ";


                // UNION merges both halves and drops rows that both of them return, so each such
                // role is read once. LoadPackageRoleList turns the rows into roles.
                reader = DataAccessHelper.ExecuteReaderQuery(globalRolesQuery + @" UNION " +  packageUsedRolesQuery, context);
                return LoadPackageRoleList(reader);
            }
            finally
            {
                // Runs whether the query and the loader succeeded or threw.
                DataAccessHelper.DisposeResources(reader);
            }
        }

        /// <summary>
        /// Retrieves Roles used for given Node from database.
        /// </summary>
        /// <param name="nodeId">The specific Node</param>
        /// <param name="operationsToRetrieve">List of operations for given Node for which to retrieve Roles</param>
        /// <param name="context">The necessary security and audit information.</param>
        /// <returns>List of Roles</returns>
        public override List<SecurityRole> GetOrganizationNodeUsedRoles(Guid nodeId, List<string> operationsToRetrieve, DataAccessContext context)
        {
            IDataReader reader = null;
            string operationClause;
            if (operationsToRetrieve != null && operationsToRetrieve.Count > 0)
            {
                // Unlike the package lookup, this clause carries its own AND O.OPERATIONNAME IN
                // prefix. That lets it be appended after a tenant condition in both queries below,
                // each of which aliases the operation table as O.
                operationClause = "AND O.OPERATIONNAME IN ('" + new DistinctCollection<string>(operationsToRetrieve.ConvertAll(EscapeLiteral)).Join(", ", "','") + "') \n";
            }
            else
            {
                throw new TechnicalException(Fennorix.DataLayer.Properties.Resources.OperationsForNodeNotSpecified);
            }

            try
            {
                // Subtree part: enabled roles that hold an allowed, open access right on any
                // organization listed in ORGANIZATION_PATHS as a child of nodeId. Only rights
                // whose operation is among the requested names count.
                string concreteRolesQuery = @"
                        SELECT DISTINCT R.*
                        FROM SECURITY_ACCESS_RIGHTS SAR
                        INNER JOIN SECURITY_ROLES R
                            ON SAR.SECURITYROLE_ID = R.SECURITYROLE_ID	
                        WHERE SAR.ORGANIZATION_ID IN (SELECT CHILD_ID FROM ORGANIZATION_PATHS WHERE PARENT_ID = '" + nodeId + "' AND TENANT_ID = '" + TenantId + @"') 
                            AND SAR.TENANT_ID = '" + TenantId + @"' 
                            AND R.IS_ENABLED = 1
                            AND R.TENANT_ID = '" + TenantId + @"'
                            AND SAR.OPERATION_ID IN (SELECT OPERATION_ID FROM SECURITY_PACKAGE_OPERATION O WHERE O.TENANT_ID = '" + TenantId + "' " + operationClause + @") 
                            AND SAR.ALLOWED = 1
                            AND SAR.ENDDATE IS NULL";

                // Direct part: the same conditions, but for access rights whose ORGANIZATION_ID is
                // nodeId itself, with the operation table joined instead of queried through a
                // subquery.
                string globalRolesQuery = @"
                        SELECT SECURITY_ROLES.* 
                        FROM SECURITY_ACCESS_RIGHTS 
                        INNER JOIN SECURITY_ROLES ON SECURITY_ACCESS_RIGHTS.SECURITYROLE_ID = SECURITY_ROLES.SECURITYROLE_ID 
                        INNER JOIN SECURITY_PACKAGE_OPERATION O ON SECURITY_ACCESS_RIGHTS.OPERATION_ID = O.OPERATION_ID 
                        WHERE SECURITY_ACCESS_RIGHTS.TENANT_ID = '" + TenantId + @"' 
                            AND SECURITY_ROLES.TENANT_ID = '" + TenantId + @"' 
                            AND O.TENANT_ID = '" + TenantId + @"' 
                            AND SECURITY_ROLES.IS_ENABLED = 1 
                            AND SECURITY_ACCESS_RIGHTS.ALLOWED = 1 
                            AND SECURITY_ACCESS_RIGHTS.ENDDATE IS NULL 
                            AND SECURITY_ACCESS_RIGHTS.ORGANIZATION_ID = '" + nodeId + "' " + operationClause;

                // UNION removes rows returned by both parts. These rows are mapped by
                // LoadSecurityRoleList rather than by the package loader.
                reader = DataAccessHelper.ExecuteReaderQuery(concreteRolesQuery + " UNION " + globalRolesQuery , context);
                return LoadSecurityRoleList(reader);
            }
            finally
            {
                DataAccessHelper.DisposeResources(reader);
            }
        }

        /// <summary>
        /// Retrieves Roles from database.
        /// </summary>
        /// <param name="constraints">Instance of a SecurityRoleListConstraints</param>
        /// <param name="context">The necessary security and audit information.</param>
        /// <returns>List of Roles</returns>
        public override List<SecurityRole> GetRoles(SecurityRoleListConstraints constraints, DataAccessContext context)
        {
            List<SecurityRole> roleList = new List<SecurityRole>();
            SecurityRole securityRole;

            // Only these nine columns are read back below. Each optional filter that follows
            // appends one more AND condition to this tenant-scoped query.
            string commandText = @"SELECT SECURITYROLE_ID, NAME, DESCRIPTION, ISSYSTEM, IS_ENABLED, ROLE_TYPE, IS_LICENSED_USER, IS_LICENSED_WORKSTATION, IS_EXTERNAL FROM SECURITY_ROLES WHERE TENANT_ID = '" + TenantId +"'";

            //if role type in constraints select only that role type
            if (constraints.RoleType != null)
            {
                // RoleType becomes a flag combination that matches the read-back order below.
                // Technical sets ISSYSTEM, IS_LICENSED_WORKSTATION and IS_LICENSED_USER.
                // Workstation sets the first two, System sets only ISSYSTEM, and External sets
                // only IS_EXTERNAL. Any other type, such as Business, requires all four flags to
                // be false.
                bool isTechnical = constraints.RoleType == SecurityRoleType.Technical;
                bool isLicensed = isTechnical || constraints.RoleType == SecurityRoleType.Workstation;
                bool isSystem = isLicensed || constraints.RoleType == SecurityRoleType.System;
                bool isExternal = constraints.RoleType == SecurityRoleType.External;

                // All four flag columns are compared in every case, so a row matches only one
                // exact combination. For example, Workstation gives IS_EXTERNAL false, ISSYSTEM
                // true, IS_LICENSED_WORKSTATION true and IS_LICENSED_USER false.
                commandText += @" AND IS_EXTERNAL = " + DataAccessHelper.GetString(isExternal)
                                 + @" AND ISSYSTEM = " + DataAccessHelper.GetString(isSystem)
                                 + @" AND IS_LICENSED_WORKSTATION = " + DataAccessHelper.GetString(isLicensed)
                                 + @" AND IS_LICENSED_USER = " + DataAccessHelper.GetString(isTechnical);
            }

            if (!constraints.IncludeDisabled)
            {
                commandText += @" AND IS_ENABLED = 1";
            }

            // This test is independent of RoleType, so it also applies when RoleType selects a
            // type whose ISSYSTEM flag is set.
            if (!constraints.IncludeSystemRoles)
            {
                commandText += @" AND ISSYSTEM = 0";
            }

            if (!string.IsNullOrEmpty(constraints.FilterName))
            {
                // filter by similar name (ignoring case)
                if (constraints.FilterOperator == ListFilterOperator.Like)
                {
                    // The value goes through StringClean and is placed between % wildcards, so
                    // Like matches it anywhere in the lowercased name. The else branch requires
                    // the whole lowercased name to equal it.
                    commandText += @" and LOWER(NAME) like '%" + DataAccessHelper.StringClean(constraints.FilterName) + @"%'";
                }
                else
                {
                    commandText += @" and LOWER(NAME) = '" + DataAccessHelper.StringClean(constraints.FilterName) + @"'";
                }
            }

            if (constraints.Count != null)
            {
                // Asks for one row more than Count: a Count of 10 gives ROWNUM <= 11.
                commandText += @" AND ROWNUM <= " + (constraints.Count.Value + 1);
            }

            commandText += @" ORDER BY NAME";


            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(commandText, context))
            {
                while (reader.Read())
                {
                    // The id column is read as text and then parsed into a Guid.
                    securityRole = new SecurityRole(new Guid(Convert.ToString(reader["SECURITYROLE_ID"])));
                    securityRole.Description = Convert.ToString(reader["DESCRIPTION"]);
                    securityRole.Name = Convert.ToString(reader["NAME"]);
                    securityRole.IsEnabled = Convert.ToBoolean(reader["IS_ENABLED"]);

                    
                    // Flags are tested from the most specific combination downward, mirroring the
                    // filter above. A row with IS_LICENSED_USER set is Technical even though
                    // ISSYSTEM is also set, and a row with no flag set is Business.
                    if (Convert.ToBoolean(reader["IS_LICENSED_USER"]))
                    {
                        securityRole.RoleType = SecurityRoleType.Technical;
                    }
                    else if (Convert.ToBoolean(reader["IS_LICENSED_WORKSTATION"]))
                    {
                        securityRole.RoleType = SecurityRoleType.Workstation;
                    }
                    else if (Convert.ToBoolean(reader["ISSYSTEM"]))
                    {
                        securityRole.RoleType = SecurityRoleType.System;
                    }
                    else if (Convert.ToBoolean(reader["IS_EXTERNAL"]))
                    {
                        securityRole.RoleType = SecurityRoleType.External;
                    }
                    else
                    {
                        securityRole.RoleType = SecurityRoleType.Business;
                    }
                    
                    roleList.Add(securityRole);
                }
                return roleList;
            }
        }

        #endregion // SecurityRoleDataAdapter

        #region DataAdapter

        /// <summary>
        /// To be invoked (within transaction) when Role security policy changes. 
        /// Creates the backup of all secured operations to the Package/Node.
        /// </summary>
        /// <param name="securityRole">The Role whose security will be changed</param>
        /// <param name="package">The Package/Node scope of the new policy version</param>
        /// <param name="packageOperation">The operation on Package for the new policy version</param>
        /// <param name="isAllowed">The "is allowed" flag of the new policy version</param>
        /// <param name="applyInheritance">The "apply inheritance" flag of the new policy version</param>
        /// <param name="action">The type of update of security policy</param>
        /// <param name="userId">The user performing the action</param>
        /// <param name="context">The necessary security and audit information</param>
        public override void CreateHistory(SecurityRole securityRole, PackageBase package, string packageOperation, bool? isAllowed, bool? applyInheritance, CrudOperation action, Guid userId, DataAccessContext context)
        {
            // Writes one history row for each tenant operation row carrying this name; no matching
            // operation inserts nothing. Placeholders are numbered out of order, so argument
            // positions must match the {n} indexes, not the column order.
            const string query = @"INSERT INTO 
                                            SECURITY_PACKAGE_OPERATION_ROLES_HISTORY (SEQUENCENUM, SECURITYROLE_ID, TENANT_ID, PACKAGEPATH_ID, OPERATION_ID, ALLOWED , APPLYINHERITANCE, WHENCHANGED, WHOCHANGED, ACTION)
                                     (SELECT
                                            SECURITY_HISTORY_SEQUENCENUM.nextval, {0}, {1}, {2}, OPERATION_ID, {4}, {5}, {8}, {7}, '{6}'
                                     FROM SECURITY_PACKAGE_OPERATION
                                     WHERE SECURITY_PACKAGE_OPERATION.OPERATIONNAME = '{3}' AND SECURITY_PACKAGE_OPERATION.TENANT_ID = {1})";

            // Arguments follow the index order: role {0}, tenant {1}, package {2}, escaped
            // operation name {3}, allowed {4}, inheritance {5}, action name {6}, user {7}, and the
            // current UTC time {8}, which lands in WHENCHANGED. The template wraps only {3} and
            // {6} in quotes; the other values are inserted exactly as DataAccessHelper formats
            // them.
            DataAccessHelper.ExecuteNonQuery(String.Format(query, DataAccessHelper.GetString(securityRole.Id),
                                                                    DataAccessHelper.GetString(TenantId),
                                                                    DataAccessHelper.GetString(package.Id),
                                                                    EscapeLiteral(packageOperation),
                                                                    DataAccessHelper.GetString(isAllowed),
                                                                    DataAccessHelper.GetString(applyInheritance),
                                                                    action.ToString(),
                                                                    DataAccessHelper.GetString(userId),
                                                                    DataAccessHelper.ForDateTimeOffset(TimestampFactory.Instance.UTCNow)),
                                                                    context);
        }

        /// <summary>
        /// Deletes Role&apos;s Package/Node security history
        /// </summary>
        /// <param name="persistibleObject">The Role instance</param>
        /// <param name="context">The necessary security and audit information.</param>
        protected override void DeleteSecurityPackageOperationHistory(SecurityRole persistibleObject, DataAccessContext context)
        {
            const string query = @"DELETE FROM SECURITY_PACKAGE_OPERATION_ROLES_HISTORY WHERE SECURITYROLE_ID = '{0}' AND TENANT_ID = '{1}'";

            // Removes every history row of the role within the current tenant. Both values are
            // written through String.Format inside quotes.
            DataAccessHelper.ExecuteNonQuery(String.Format(query, persistibleObject.Id, TenantId), context);
        }

        #endregion

        /// <summary>
        /// Doubles the single quotes of a value that is written inside an SQL string literal.
        /// </summary>
        /// <param name="value">The value to escape</param>
        /// <returns>The escaped value</returns>
        private static string EscapeLiteral(string value)
        {
            // A null value stays null. For example, O'Neil becomes O''Neil, which Oracle reads
            // back as O'Neil inside a quoted literal.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
