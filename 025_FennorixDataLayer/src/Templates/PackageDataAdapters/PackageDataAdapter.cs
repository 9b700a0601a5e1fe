using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Qframework.Common.DataLayer;
using TemplateData = Fennorix.BusinessLayer.Templates.Items.TemplateData;

namespace Fennorix.DataLayer.Templates.PackageDataAdapters
{
    /// <summary>
    /// The nodes of a tenant's package tree and the items each declares, in portable SQL; the
    /// template and version adapters add their own columns on top of it.
    /// </summary>
    public class PackageDataAdapter : GenericDataAdapter<PackageBase>
    {
        private const string PackageColumns = "p.id, p.container_id, p.package_type, p.correlative_id, p.name, p.description, p.owner_id, p.created_by, " +
                                              "p.modified_by, p.checkout_by, p.checkout_date, p.time_created, p.time_last_modified, p.temp_last_modified";

        protected IDbDataParameter P(DataAccessContext context, string name, object value)
        {
            return DataAccessHelper.CreateParameter(context, name, value);
        }

        private static object Id(User user)
        {
            return user == null || user.Id == Guid.Empty ? (object)null : user.Id;
        }

        private static object NullIfEmpty(Guid id)
        {
            return id == Guid.Empty ? (object)null : id;
        }

        private static User ReadUser(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? null : new User(reader.GetGuid(i));
        }

        private static string ReadString(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }

        protected override void FillImplementation(PackageBase persistibleObject, DataAccessContext context)
        {
            if (!ReadRow(persistibleObject, context))
                throw new Qframework.Common.Exceptions.ObjectNotFoundException("Package " + persistibleObject.Id);
        }

        /// <summary>
        /// Reads the package's own row; false when the tenant has no such package.
        /// </summary>
        public bool ReadRow(PackageBase package, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + PackageColumns + " FROM package p WHERE p.tenant_id = @tenant AND p.id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", package.Id)))
            {
                if (!reader.Read())
                    return false;
                Read(package, reader);
            }
            if (package is Template)
                ReadTemplate((Template)package, context);
            else if (package is TemplateVersion)
                ReadVersion((TemplateVersion)package, context);
            return true;
        }

        private static void Read(PackageBase package, IDataReader reader)
        {
            package.Id = reader.GetGuid(0);
            if (!reader.IsDBNull(1))
                package.Container = new Package(reader.GetGuid(1));
            package.CorrelativeId = reader.GetInt64(3);
            package.Name = reader.GetString(4);
            package.Description = ReadString(reader, 5);
            package.Owner = ReadUser(reader, 6);
            package.CreatedBy = ReadUser(reader, 7);
            package.ModifiedBy = ReadUser(reader, 8);
            package.CheckoutBy = ReadUser(reader, 9);
            package.CheckoutDate = reader.IsDBNull(10) ? (DateTime?)null : reader.GetDateTime(10);
            package.TimeCreated = reader.GetDateTime(11);
            package.TimeLastModified = reader.GetDateTime(12);
            package.TempLastModified = reader.IsDBNull(13) ? (DateTime?)null : reader.GetDateTime(13);
            var version = package as TemplateVersion;
            if (version != null && package.Container != null)
                version.Template = new Template(package.Container.Id);
        }

        private void ReadTemplate(Template template, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT production_version_id, notify_error_flows, is_bpmn, is_ai_generated, stage_calendar_id FROM template WHERE id = @id", context,
                P(context, "id", template.Id)))
            {
                if (!reader.Read())
                    return;
                template.ProductionVersionId = reader.IsDBNull(0) ? Guid.Empty : reader.GetGuid(0);
                template.NotifyErrorFlows = reader.GetBoolean(1);
                template.IsBpmn = reader.GetBoolean(2);
                template.IsAIGenerated = reader.GetBoolean(3);
                template.StageCalendarId = reader.IsDBNull(4) ? Guid.Empty : reader.GetGuid(4);
            }
        }

        private void ReadVersion(TemplateVersion version, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT template_id, is_draft, is_bpmn, is_ai_generated, allow_start_as_guest FROM template_version WHERE id = @id", context,
                P(context, "id", version.Id)))
            {
                if (!reader.Read())
                    return;
                version.Template = new Template(reader.GetGuid(0));
                version.IsDraft = reader.GetBoolean(1);
                version.IsBpmn = reader.GetBoolean(2);
                version.IsAIGenerated = reader.GetBoolean(3);
                version.AllowStartAsGuest = reader.GetBoolean(4);
            }
        }

        /// <summary>
        /// The package of that id as a Package, Template or TemplateVersion, filled; null when the
        /// tenant has none.
        /// </summary>
        public virtual PackageBase GetPackageById(Guid packageId, DataAccessContext context)
        {
            object type = DataAccessHelper.ExecuteScalar("SELECT package_type FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", packageId));
            if (type == null)
                return null;
            PackageBase package = Create((string)type, packageId);
            ReadRow(package, context);
            return package;
        }

        private static PackageBase Create(string type, Guid id)
        {
            switch ((PackageType)Enum.Parse(typeof(PackageType), type))
            {
                case PackageType.Template:
                    return new Template(id);
                case PackageType.Version:
                    return new TemplateVersion { Id = id };
                default:
                    return new Package(id);
            }
        }

        public virtual bool Exists(Guid packageId, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", packageId)) != null;
        }

        /// <summary>
        /// Inserts the package's row, or updates its name, description and modifier; a package
        /// without an id gets a new one.
        /// </summary>
        public virtual void Update(PackageBase package, DataAccessContext context)
        {
            if (package.Id == Guid.Empty)
                package.Id = Guid.NewGuid();
            if (Exists(package.Id, context))
            {
                DataAccessHelper.ExecuteNonQuery("UPDATE package SET name = @name, description = @description, modified_by = @modifiedBy, time_last_modified = now() " +
                                                 "WHERE tenant_id = @tenant AND id = @id", context,
                    P(context, "name", package.Name), P(context, "description", package.Description), P(context, "modifiedBy", Id(package.ModifiedBy)),
                    P(context, "tenant", TenantId), P(context, "id", package.Id));
                return;
            }
            DataAccessHelper.ExecuteNonQuery("INSERT INTO package (id, tenant_id, container_id, package_type, name, description, owner_id, created_by, modified_by, checkout_by, checkout_date) " +
                                             "VALUES (@id, @tenant, @container, @type, @name, @description, @owner, @createdBy, @modifiedBy, @checkoutBy, " +
                                             "CASE WHEN CAST(@checkoutBy AS uuid) IS NULL THEN NULL ELSE now() END)", context,
                P(context, "id", package.Id), P(context, "tenant", TenantId), P(context, "container", package.Container == null ? (object)null : package.Container.Id),
                P(context, "type", package.PackageType.ToString()), P(context, "name", package.Name), P(context, "description", package.Description),
                P(context, "owner", Id(package.Owner)), P(context, "createdBy", Id(package.CreatedBy)), P(context, "modifiedBy", Id(package.ModifiedBy)),
                P(context, "checkoutBy", Id(package.CheckoutBy)));
        }

        /// <summary>
        /// Updates the package's row and replaces the items it declares with the package's.
        /// </summary>
        public virtual void UpdateAll(PackageBase package, DataAccessContext context)
        {
            Update(package, context);
            UpdateItems(package, context);
        }

        protected override void DropImplementation(PackageBase persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// The ids of the packages right under the given one, by name.
        /// </summary>
        public virtual List<Guid> GetChildren(Guid packageId, DataAccessContext context)
        {
            var children = new List<Guid>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id FROM package WHERE tenant_id = @tenant AND container_id = @id ORDER BY name, correlative_id", context,
                P(context, "tenant", TenantId), P(context, "id", packageId)))
            {
                while (reader.Read())
                    children.Add(reader.GetGuid(0));
            }
            return children;
        }

        /// <summary>
        /// The ids from the given package up to the root, the package's own first.
        /// </summary>
        public virtual List<Guid> GetPackageParents(Guid packageId, DataAccessContext context)
        {
            var branch = new List<Guid>();
            object current = packageId;
            while (current != null && !branch.Contains((Guid)current))
            {
                branch.Add((Guid)current);
                current = DataAccessHelper.ExecuteScalar("SELECT container_id FROM package WHERE tenant_id = @tenant AND id = @id", context,
                    P(context, "tenant", TenantId), P(context, "id", current));
            }
            return branch;
        }

        public virtual void UpdateCheckoutUser(PackageBase package, User user, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE package SET checkout_by = @user, checkout_date = CASE WHEN CAST(@user AS uuid) IS NULL THEN NULL ELSE now() END " +
                                             "WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "user", Id(user)), P(context, "tenant", TenantId), P(context, "id", package.Id));
            package.CheckoutBy = user;
        }

        public virtual User GetCheckoutUser(PackageBase package, DataAccessContext context)
        {
            object user = DataAccessHelper.ExecuteScalar("SELECT checkout_by FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", package.Id));
            return user == null ? null : new User((Guid)user);
        }

        /// <summary>
        /// Clears the check-out and the working copy of the package.
        /// </summary>
        public virtual void SetCheckedInState(PackageBase package, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE package SET checkout_by = NULL, checkout_date = NULL, temp = NULL, temp_last_modified = NULL, time_last_modified = now() " +
                                             "WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", package.Id));
            package.CheckoutBy = null;
        }

        public virtual void UpdateOwnerInfo(PackageBase package, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE package SET owner_id = @owner, modified_by = @modifiedBy, time_last_modified = now() WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "owner", Id(package.Owner)), P(context, "modifiedBy", Id(package.ModifiedBy)), P(context, "tenant", TenantId), P(context, "id", package.Id));
        }

        public virtual string GetPackageTempElement(Guid packageId, DataAccessContext context)
        {
            return (string)DataAccessHelper.ExecuteScalar("SELECT temp FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", packageId));
        }

        public virtual void UpdatePackageTempElement(Guid packageId, string packageTemp, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE package SET temp = @temp, temp_last_modified = now() WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "temp", packageTemp), P(context, "tenant", TenantId), P(context, "id", packageId));
        }

        public virtual void ClearPackageTemp(Guid packageId, DataAccessContext context)
        {
            UpdatePackageTempElement(packageId, null, context);
        }

        /// <summary>
        /// Adds a log entry for something done to a package.
        /// </summary>
        public virtual void WriteLogEntry(string source, string actionName, Guid userId, Guid packageId, string ipAddress, string macAddress, string comment, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("INSERT INTO package_log (tenant_id, package_id, source, action_name, user_id, ip_address, mac_address, comment) " +
                                             "VALUES (@tenant, @package, @source, @action, @user, @ip, @mac, @comment)", context,
                P(context, "tenant", TenantId), P(context, "package", packageId), P(context, "source", source), P(context, "action", actionName),
                P(context, "user", NullIfEmpty(userId)), P(context, "ip", ipAddress), P(context, "mac", macAddress), P(context, "comment", comment));
        }

        public virtual List<PackageLogEntry> GetLogEntries(PackageBase package, DataAccessContext context)
        {
            var entries = new List<PackageLogEntry>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT l.id, l.source, l.action_name, l.user_id, u.name, l.ip_address, l.mac_address, l.comment, l.logged_at FROM package_log l " +
                "LEFT JOIN app_user u ON u.id = l.user_id WHERE l.tenant_id = @tenant AND l.package_id = @id ORDER BY l.id", context,
                P(context, "tenant", TenantId), P(context, "id", package.Id)))
            {
                while (reader.Read())
                    entries.Add(new PackageLogEntry
                    {
                        Id = reader.GetInt64(0),
                        PackageId = package.Id,
                        Source = ReadString(reader, 1),
                        ActionName = reader.GetString(2),
                        UserId = reader.IsDBNull(3) ? Guid.Empty : reader.GetGuid(3),
                        UserName = ReadString(reader, 4),
                        IpAddress = ReadString(reader, 5),
                        MacAddress = ReadString(reader, 6),
                        Comment = ReadString(reader, 7),
                        Time = reader.GetDateTime(8),
                    });
            }
            return entries;
        }

        /// <summary>
        /// Finds the tenant's packages whose name holds the text, up to the given count.
        /// </summary>
        public virtual List<PackageBase> Search(string text, int maxCount, DataAccessContext context)
        {
            var ids = new List<Guid>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id FROM package WHERE tenant_id = @tenant AND lower(name) LIKE '%' || lower(@text) || '%' ORDER BY name LIMIT @max", context,
                P(context, "tenant", TenantId), P(context, "text", text ?? string.Empty), P(context, "max", maxCount)))
            {
                while (reader.Read())
                    ids.Add(reader.GetGuid(0));
            }
            return ids.ConvertAll(id => GetPackageById(id, context));
        }

        /// <summary>
        /// Finds items of one table (template_data, template_role, data_domain, custom_form or
        /// template_step) whose name holds the text, in the given packages or, for null, in the whole
        /// tenant: each as its id, name and package.
        /// </summary>
        public virtual List<Tuple<Guid, string, Guid>> SearchItems(string table, string text, List<Guid> packageIds, DataAccessContext context)
        {
            string packageColumn = table == "template_step" ? "version_id" : "package_id";
            string sql = "SELECT id, name, " + packageColumn + " FROM " + table + " WHERE tenant_id = @tenant AND lower(name) LIKE '%' || lower(@text) || '%'";
            var parameters = new List<IDataParameter> { P(context, "tenant", TenantId), P(context, "text", text ?? string.Empty) };
            if (packageIds != null)
            {
                var names = new List<string>();
                for (int i = 0; i < packageIds.Count; i++)
                {
                    names.Add("@p" + i);
                    parameters.Add(P(context, "p" + i, packageIds[i]));
                }
                sql += names.Count == 0 ? " AND false" : " AND " + packageColumn + " IN (" + string.Join(", ", names) + ")";
            }
            var items = new List<Tuple<Guid, string, Guid>>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql + " ORDER BY name", context, parameters.ToArray()))
            {
                while (reader.Read())
                    items.Add(Tuple.Create(reader.GetGuid(0), reader.GetString(1), reader.GetGuid(2)));
            }
            return items;
        }

        /// <summary>
        /// Reads the data, roles, data domains, custom forms and parameters the package declares.
        /// </summary>
        public virtual void FillItems(PackageBase package, DataAccessContext context)
        {
            package.DataDomains = GetDataDomains(package.Id, context);
            package.Data = GetData(package.Id, context);
            package.Roles = GetRoles(package.Id, context);
            package.CustomForms = GetCustomForms(package.Id, context);
            package.Parameters = GetParameters(package.Id, context);
        }

        public virtual List<TemplateData> GetData(Guid packageId, DataAccessContext context)
        {
            var data = new List<TemplateData>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, name, description, is_array, default_value, domain_id, group_name, line_block, label, tab_order, tool_tip, format " +
                "FROM template_data WHERE tenant_id = @tenant AND package_id = @id ORDER BY tab_order, name", context,
                P(context, "tenant", TenantId), P(context, "id", packageId)))
            {
                while (reader.Read())
                    data.Add(new TemplateData(reader.GetGuid(0))
                    {
                        Name = reader.GetString(1),
                        Description = ReadString(reader, 2),
                        IsArray = reader.GetBoolean(3),
                        DefaultValue = ReadString(reader, 4),
                        DomainId = reader.IsDBNull(5) ? Guid.Empty : reader.GetGuid(5),
                        GroupName = ReadString(reader, 6),
                        LineBlock = ReadString(reader, 7),
                        Label = ReadString(reader, 8),
                        TabOrder = reader.GetInt16(9),
                        ToolTip = ReadString(reader, 10),
                        Format = ReadString(reader, 11),
                    });
            }
            return data;
        }

        public virtual List<TemplateRole> GetRoles(Guid packageId, DataAccessContext context)
        {
            var roles = new List<TemplateRole>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, name, description, is_system, is_multi_user, restricts_member_selection, rule, label, tab_order, tool_tip " +
                "FROM template_role WHERE tenant_id = @tenant AND package_id = @id ORDER BY tab_order, name", context,
                P(context, "tenant", TenantId), P(context, "id", packageId)))
            {
                while (reader.Read())
                    roles.Add(new TemplateRole(reader.GetGuid(0))
                    {
                        Name = reader.GetString(1),
                        Description = ReadString(reader, 2),
                        IsSystem = reader.GetBoolean(3),
                        IsMultiUser = reader.GetBoolean(4),
                        RestrictsMemberSelection = reader.GetBoolean(5),
                        Rule = ReadString(reader, 6),
                        Label = ReadString(reader, 7),
                        TabOrder = reader.GetInt16(8),
                        ToolTip = ReadString(reader, 9),
                    });
            }
            foreach (var role in roles)
            {
                using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT member_id, member_type, name FROM template_role_member WHERE role_id = @id ORDER BY name", context,
                    P(context, "id", role.Id)))
                {
                    while (reader.Read())
                        role.Members.Add(new TemplateRoleMember { Id = reader.GetGuid(0), Type = reader.GetString(1), Name = ReadString(reader, 2) });
                }
            }
            return roles;
        }

        public virtual List<DataDomain> GetDataDomains(Guid packageId, DataAccessContext context)
        {
            var domains = new List<DataDomain>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT id, name, description, data_type, domain_type, min_value, max_value, max_length, requires_data_description, data_source_type, configuration, data_source_configuration " +
                "FROM data_domain WHERE tenant_id = @tenant AND package_id = @id ORDER BY name", context,
                P(context, "tenant", TenantId), P(context, "id", packageId)))
            {
                while (reader.Read())
                    domains.Add(new DataDomain(reader.GetGuid(0))
                    {
                        Name = reader.GetString(1),
                        Description = ReadString(reader, 2),
                        DataType = ReadString(reader, 3),
                        DomainType = ReadString(reader, 4),
                        MinValue = reader.IsDBNull(5) ? (decimal?)null : reader.GetDecimal(5),
                        MaxValue = reader.IsDBNull(6) ? (decimal?)null : reader.GetDecimal(6),
                        MaxLength = reader.IsDBNull(7) ? (int?)null : reader.GetInt32(7),
                        RequiresDataDescription = reader.GetBoolean(8),
                        DataSourceType = ReadString(reader, 9),
                        Configuration = ReadString(reader, 10),
                        DataSourceConfiguration = ReadString(reader, 11),
                    });
            }
            return domains;
        }

        public virtual List<CustomForm> GetCustomForms(Guid packageId, DataAccessContext context)
        {
            var forms = new List<CustomForm>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, name, description, from_designer_id FROM custom_form WHERE tenant_id = @tenant AND package_id = @id ORDER BY name", context,
                P(context, "tenant", TenantId), P(context, "id", packageId)))
            {
                while (reader.Read())
                    forms.Add(new CustomForm(reader.GetGuid(0))
                    {
                        Name = reader.GetString(1),
                        Description = ReadString(reader, 2),
                        FromDesignerConfiguration = reader.IsDBNull(3) ? null : new FromDesignerConfiguration(reader.GetGuid(3)),
                    });
            }
            return forms;
        }

        public virtual List<TemplateParameter> GetParameters(Guid packageId, DataAccessContext context)
        {
            var parameters = new List<TemplateParameter>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, name, parameter_type, value FROM template_parameter WHERE tenant_id = @tenant AND package_id = @id ORDER BY name", context,
                P(context, "tenant", TenantId), P(context, "id", packageId)))
            {
                while (reader.Read())
                    parameters.Add(new TemplateParameter
                    {
                        Id = reader.GetGuid(0),
                        Name = reader.GetString(1),
                        ParameterType = (TemplateParameterType)Enum.Parse(typeof(TemplateParameterType), reader.GetString(2)),
                        Value = ReadString(reader, 3),
                    });
            }
            return parameters;
        }

        /// <summary>
        /// Replaces the stored data, roles, data domains, custom forms and parameters of the package
        /// with the package's own.
        /// </summary>
        public virtual void UpdateItems(PackageBase package, DataAccessContext context)
        {
            foreach (string table in new[] { "template_data", "template_role", "data_domain", "custom_form", "template_parameter" })
                DataAccessHelper.ExecuteNonQuery("DELETE FROM " + table + " WHERE tenant_id = @tenant AND package_id = @id", context,
                    P(context, "tenant", TenantId), P(context, "id", package.Id));
            foreach (var domain in package.DataDomains)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO data_domain (id, tenant_id, package_id, name, description, data_type, domain_type, min_value, max_value, max_length, " +
                                                 "requires_data_description, data_source_type, configuration, data_source_configuration) VALUES (@id, @tenant, @package, @name, @description, " +
                                                 "@dataType, @domainType, @min, @max, @maxLength, @requires, @sourceType, @configuration, @sourceConfiguration)", context,
                    P(context, "id", domain.Id == Guid.Empty ? (domain.Id = Guid.NewGuid()) : domain.Id), P(context, "tenant", TenantId), P(context, "package", package.Id),
                    P(context, "name", domain.Name), P(context, "description", domain.Description), P(context, "dataType", domain.DataType), P(context, "domainType", domain.DomainType),
                    P(context, "min", domain.MinValue), P(context, "max", domain.MaxValue), P(context, "maxLength", domain.MaxLength), P(context, "requires", domain.RequiresDataDescription),
                    P(context, "sourceType", domain.DataSourceType), P(context, "configuration", domain.Configuration), P(context, "sourceConfiguration", domain.DataSourceConfiguration));
            foreach (var data in package.Data)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_data (id, tenant_id, package_id, name, description, is_array, default_value, domain_id, group_name, line_block, " +
                                                 "label, tab_order, tool_tip, format) VALUES (@id, @tenant, @package, @name, @description, @isArray, @defaultValue, @domain, @group, " +
                                                 "@lineBlock, @label, @tabOrder, @toolTip, @format)", context,
                    P(context, "id", data.Id == Guid.Empty ? (data.Id = Guid.NewGuid()) : data.Id), P(context, "tenant", TenantId), P(context, "package", package.Id),
                    P(context, "name", data.Name), P(context, "description", data.Description), P(context, "isArray", data.IsArray), P(context, "defaultValue", data.DefaultValue),
                    P(context, "domain", NullIfEmpty(data.DomainId)), P(context, "group", data.GroupName), P(context, "lineBlock", data.LineBlock), P(context, "label", data.Label),
                    P(context, "tabOrder", data.TabOrder), P(context, "toolTip", data.ToolTip), P(context, "format", data.Format));
            foreach (var role in package.Roles)
            {
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_role (id, tenant_id, package_id, name, description, is_system, is_multi_user, restricts_member_selection, rule, " +
                                                 "label, tab_order, tool_tip) VALUES (@id, @tenant, @package, @name, @description, @isSystem, @isMultiUser, @restricts, @rule, @label, " +
                                                 "@tabOrder, @toolTip)", context,
                    P(context, "id", role.Id == Guid.Empty ? (role.Id = Guid.NewGuid()) : role.Id), P(context, "tenant", TenantId), P(context, "package", package.Id),
                    P(context, "name", role.Name), P(context, "description", role.Description), P(context, "isSystem", role.IsSystem), P(context, "isMultiUser", role.IsMultiUser),
                    P(context, "restricts", role.RestrictsMemberSelection), P(context, "rule", role.Rule), P(context, "label", role.Label), P(context, "tabOrder", role.TabOrder),
                    P(context, "toolTip", role.ToolTip));
                foreach (var member in role.Members)
                    DataAccessHelper.ExecuteNonQuery("INSERT INTO template_role_member (role_id, member_id, member_type, name) VALUES (@role, @member, @type, @name)", context,
                        P(context, "role", role.Id), P(context, "member", member.Id), P(context, "type", member.Type ?? string.Empty), P(context, "name", member.Name));
            }
            foreach (var parameter in package.Parameters)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_parameter (id, tenant_id, package_id, name, parameter_type, value) VALUES (@id, @tenant, @package, @name, @type, @value)", context,
                    P(context, "id", parameter.Id == Guid.Empty ? (parameter.Id = Guid.NewGuid()) : parameter.Id), P(context, "tenant", TenantId), P(context, "package", package.Id),
                    P(context, "name", parameter.Name), P(context, "type", parameter.ParameterType.ToString()), P(context, "value", parameter.Value));
            foreach (var form in package.CustomForms)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO custom_form (id, tenant_id, package_id, name, description, from_designer_id) VALUES (@id, @tenant, @package, @name, @description, @designer)", context,
                    P(context, "id", form.Id == Guid.Empty ? (form.Id = Guid.NewGuid()) : form.Id), P(context, "tenant", TenantId), P(context, "package", package.Id),
                    P(context, "name", form.Name), P(context, "description", form.Description),
                    P(context, "designer", form.FromDesignerConfiguration == null ? (object)null : form.FromDesignerConfiguration.Id));
        }
    }
}
