using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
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
    public class PackageDataAdapter : GenericDataAdapter<PackageBase>, IPackageDataAdapter
    {
        /// <summary>
        /// Read takes these by position, 0 to 13. package_type at 2 is selected but not read there,
        /// so inserting or moving a column shifts every index Read uses.
        /// </summary>
        private const string PackageColumns = "p.id, p.container_id, p.package_type, p.correlative_id, p.name, p.description, p.owner_id, p.created_by, " +
                                              "p.modified_by, p.checkout_by, p.checkout_date, p.time_created, p.time_last_modified, p.temp_last_modified";

        protected IDbDataParameter P(DataAccessContext context, string name, object value)
        {
            return DataAccessHelper.CreateParameter(context, name, value);
        }

        private static object Id(User user)
        {
            // A missing user, or one with an empty id, is stored as NULL.
            return user == null || user.Id == Guid.Empty ? (object)null : user.Id;
        }

        private static object NullIfEmpty(Guid id)
        {
            // Guid.Empty is written as NULL.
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
            // The query is filtered by tenant, so another tenant's package reads as missing.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + PackageColumns + " FROM package p WHERE p.tenant_id = @tenant AND p.id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", package.Id)))
            {
                if (!reader.Read())
                    return false;
                Read(package, reader);
            }
            // The reader is closed before the extra query runs, so only one reader is open on the
            // context at a time. The object's own type picks the table read, not the stored
            // package_type.
            if (package is Template)
                ReadTemplate((Template)package, context);
            else if (package is TemplateVersion)
                ReadVersion((TemplateVersion)package, context);
            return true;
        }

        /// <summary>
        /// Name, correlative id and both times must not be NULL; GetString, GetInt64 and
        /// GetDateTime throw on NULL.
        /// </summary>
        private static void Read(PackageBase package, IDataReader reader)
        {
            package.Id = reader.GetGuid(0);
            // A NULL container leaves Container untouched.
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
            // A version's container is its template. ReadVersion later sets Template again from
            // template_version.template_id.
            if (version != null && package.Container != null)
                version.Template = new Template(package.Container.Id);
        }

        private void ReadTemplate(Template template, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT production_version_id, notify_error_flows, is_bpmn, is_ai_generated, stage_calendar_id FROM template WHERE id = @id", context,
                P(context, "id", template.Id)))
            {
                // With no template row the template keeps its defaults. A NULL production version
                // or calendar reads as Guid.Empty.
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
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT template_id, is_draft, is_bpmn, is_ai_generated, allow_start_as_guest, graphic_configuration, graph_xml FROM template_version WHERE id = @id", context,
                P(context, "id", version.Id)))
            {
                // With no version row the version keeps the Template taken from its container.
                if (!reader.Read())
                    return;
                version.Template = new Template(reader.GetGuid(0));
                version.IsDraft = reader.GetBoolean(1);
                version.IsBpmn = reader.GetBoolean(2);
                version.IsAIGenerated = reader.GetBoolean(3);
                version.AllowStartAsGuest = reader.GetBoolean(4);
                version.GraphicConfiguration = ReadString(reader, 5);
                version.GraphXml = ReadString(reader, 6);
            }
        }

        /// <summary>
        /// The package of that id as a Package, Template or TemplateVersion, filled; null when the
        /// tenant has none.
        /// </summary>
        public virtual PackageBase GetPackageById(Guid packageId, DataAccessContext context)
        {
            // package_type picks the class built, so templates and versions also get their own
            // table's columns.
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
            // Enum.Parse is case-sensitive and throws on a name PackageType lacks. Any type but
            // Template and Version is read as a plain Package.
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
            // The id is assigned before the existence check, so a package without one is always
            // inserted.
            if (package.Id == Guid.Empty)
                package.Id = Guid.NewGuid();
            if (Exists(package.Id, context))
            {
                // An existing row gets only name, description, modifier and time. Container, type,
                // owner and check-out are written only on insert.
                DataAccessHelper.ExecuteNonQuery("UPDATE package SET name = @name, description = @description, modified_by = @modifiedBy, time_last_modified = now() " +
                                                 "WHERE tenant_id = @tenant AND id = @id", context,
                    P(context, "name", package.Name), P(context, "description", package.Description), P(context, "modifiedBy", Id(package.ModifiedBy)),
                    P(context, "tenant", TenantId), P(context, "id", package.Id));
                return;
            }
            // The CAST gives @checkoutBy a type, since PostgreSQL cannot infer one for a NULL
            // parameter used only in IS NULL. A new package that is checked out gets now() as its
            // check-out date.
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
            // The row is written first, so a new package has its id and row before its items are
            // written under it.
            Update(package, context);
            UpdateItems(package, context);
        }

        protected override void DropImplementation(PackageBase persistibleObject, DataAccessContext context)
        {
            // Only the package row is named; its items are not deleted by this statement.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// The ids of the packages right under the given one, by name.
        /// </summary>
        public virtual List<Guid> GetChildren(Guid packageId, DataAccessContext context)
        {
            var children = new List<Guid>();
            // correlative_id orders packages of equal name the same way on every call.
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
            // The walk ends at a package without a container, at an id the tenant has no row for,
            // or at an id already seen, so a loop in container_id ends instead of repeating. A
            // version under a template under a folder gives [version, template, folder]; an
            // unknown id gives just itself.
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
            // A null user clears both check-out columns; the CAST types the parameter for the IS
            // NULL test.
            DataAccessHelper.ExecuteNonQuery("UPDATE package SET checkout_by = @user, checkout_date = CASE WHEN CAST(@user AS uuid) IS NULL THEN NULL ELSE now() END " +
                                             "WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "user", Id(user)), P(context, "tenant", TenantId), P(context, "id", package.Id));
            package.CheckoutBy = user;
        }

        public virtual User GetCheckoutUser(PackageBase package, DataAccessContext context)
        {
            object user = DataAccessHelper.ExecuteScalar("SELECT checkout_by FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", package.Id));
            // A null value reads as no check-out user.
            return user == null ? null : new User((Guid)user);
        }

        /// <summary>
        /// Clears the check-out and the working copy of the package.
        /// </summary>
        public virtual void SetCheckedInState(PackageBase package, DataAccessContext context)
        {
            // Check-in also touches time_last_modified and drops the working copy along with the
            // check-out.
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

        public virtual void UpdatePackageTempElement(Guid packageId, string packageTemp, DateTime tempLastModified, DataAccessContext context)
        {
            // temp_last_modified is written only with a working copy. A null temp clears both
            // columns, whatever time is passed.
            DataAccessHelper.ExecuteNonQuery("UPDATE package SET temp = @temp, temp_last_modified = @modified WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "temp", packageTemp), P(context, "modified", packageTemp == null ? (object)null : tempLastModified), P(context, "tenant", TenantId), P(context, "id", packageId));
        }

        public virtual void ClearPackageTemp(Guid packageId, DataAccessContext context)
        {
            // The time passed is never stored, since the temp is null.
            UpdatePackageTempElement(packageId, null, DateTime.Now, context);
        }

        /// <summary>
        /// The working copy of the package, written as a PackageRequestResponse of its own type;
        /// null when it has none.
        /// </summary>
        public virtual PackageRequestResponse GetPackageTemp(Guid packageId, DataAccessContext context)
        {
            string temp = GetPackageTempElement(packageId, context);
            // An empty temp counts as none, like NULL.
            return string.IsNullOrEmpty(temp) ? null : Qframework.Common.SerializationUtility.XmlToObject<PackageRequestResponse>(temp);
        }

        public virtual PackageRequestResponse GetPackageTemp(PackageBase packageBase, DataAccessContext context)
        {
            return GetPackageTemp(packageBase.Id, context);
        }

        public virtual void UpdatePackageTemp(PackageRequestResponse packageRequest, DataAccessContext context)
        {
            using (var writer = new System.IO.StringWriter())
            {
                new System.Xml.Serialization.XmlSerializer(typeof(PackageRequestResponse)).Serialize(writer, packageRequest);
                // Stored under the PackageId the request carries, in the XmlSerializer form that
                // GetPackageTemp reads back.
                UpdatePackageTempElement(packageRequest.PackageId, writer.ToString(), DateTime.Now, context);
            }
        }

        /// <summary>
        /// Adds a log entry for something done to a package.
        /// </summary>
        public virtual void WriteLogEntry(string source, string actionName, Guid userId, Guid packageId, string ipAddress, string macAddress, string comment, DataAccessContext context)
        {
            // An empty user id is logged as NULL; id and logged_at are not written here.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO package_log (tenant_id, package_id, source, action_name, user_id, ip_address, mac_address, comment) " +
                                             "VALUES (@tenant, @package, @source, @action, @user, @ip, @mac, @comment)", context,
                P(context, "tenant", TenantId), P(context, "package", packageId), P(context, "source", source), P(context, "action", actionName),
                P(context, "user", NullIfEmpty(userId)), P(context, "ip", ipAddress), P(context, "mac", macAddress), P(context, "comment", comment));
        }

        public virtual List<PackageLogEntry> GetLogEntries(PackageBase package, DataAccessContext context)
        {
            var entries = new List<PackageLogEntry>();
            // The LEFT JOIN keeps entries whose user is NULL or has no app_user row; their
            // UserName is null. Entries come in id order.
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
            // The match is a case-insensitive substring. Null text matches every name, and % or _
            // in the text keep their LIKE meaning. Each hit costs one more GetPackageById.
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
            // template_step rows name their version in version_id, not package_id.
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
                // A null list searches the whole tenant. An empty one matches nothing, since "IN
                // ()" is not valid SQL. Two ids give "AND package_id IN (@p0, @p1)".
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
                        ContainerId = packageId,
                    });
            }
            // Each domain is read once and shared by all the data that name it. Data without a
            // domain keep DataDomain unset, and an id no package declares sets it to null.
            foreach (var domainData in data.Where(d => d.DomainId != Guid.Empty).GroupBy(d => d.DomainId))
            {
                var domain = GetDataDomainById(domainData.Key, context);
                foreach (var item in domainData)
                    item.DataDomain = domain;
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
                        ContainerId = packageId,
                    });
            }
            foreach (var role in roles)
            {
                // Runs after the role reader is closed, with two queries per role, so only one
                // reader is open at a time.
                using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT member_id, member_type, name FROM template_role_member WHERE role_id = @id ORDER BY name", context,
                    P(context, "id", role.Id)))
                {
                    while (reader.Read())
                        role.Members.Add(new TemplateRoleMember { Id = reader.GetGuid(0), Type = reader.GetString(1), Name = ReadString(reader, 2) });
                }
                using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT security_member_id, rule FROM template_role_restriction WHERE role_id = @id", context,
                    P(context, "id", role.Id)))
                {
                    while (reader.Read())
                        role.Restrictions.Add(new TemplateRoleRestriction { SecurityMemberId = reader.GetGuid(0), Rule = reader.GetString(1) });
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
                        DataTypeName = ReadString(reader, 3),
                        DomainType = ReadString(reader, 4),
                        MinValue = reader.IsDBNull(5) ? (decimal?)null : reader.GetDecimal(5),
                        MaxValue = reader.IsDBNull(6) ? (decimal?)null : reader.GetDecimal(6),
                        MaxLength = reader.IsDBNull(7) ? (int?)null : reader.GetInt32(7),
                        RequiresDataDescription = reader.GetBoolean(8),
                        DataSourceType = ReadString(reader, 9),
                        Configuration = ReadString(reader, 10),
                        DataSourceConfigurationXml = ReadString(reader, 11),
                        ContainerId = packageId,
                    });
            }
            return domains;
        }

        /// <summary>
        /// The tenant's domain of that id, in whichever package declares it; null when none does.
        /// </summary>
        public virtual DataDomain GetDataDomainById(Guid domainId, DataAccessContext context)
        {
            object packageId = DataAccessHelper.ExecuteScalar("SELECT package_id FROM data_domain WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", domainId));
            // All of the package's domains are read to return one of them.
            return packageId == null ? null : GetDataDomains((Guid)packageId, context).First(d => d.Id == domainId);
        }

        /// <summary>
        /// The type of the package of that id; Undefined when the tenant has none.
        /// </summary>
        public virtual PackageType GetPackageType(Guid packageId, DataAccessContext context)
        {
            object type = DataAccessHelper.ExecuteScalar("SELECT package_type FROM package WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", packageId));
            // Undefined for a missing package; an unknown type name throws in Enum.Parse.
            return type == null ? PackageType.Undefined : (PackageType)Enum.Parse(typeof(PackageType), (string)type);
        }

        public virtual List<CustomForm> GetCustomForms(Guid packageId, DataAccessContext context)
        {
            var forms = new List<CustomForm>();
            // Only the designer id is stored, so FromDesignerConfiguration comes back holding just
            // that id; the form's types are not read here.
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
            // Every item of the package is deleted before the inserts, so items the package no
            // longer holds are gone. Data are deleted before domains and inserted after them, so
            // no data row outlives or precedes the domain it names.
            foreach (string table in new[] { "template_data", "template_role", "data_domain", "custom_form", "template_parameter" })
                DataAccessHelper.ExecuteNonQuery("DELETE FROM " + table + " WHERE tenant_id = @tenant AND package_id = @id", context,
                    P(context, "tenant", TenantId), P(context, "id", package.Id));
            foreach (var domain in package.DataDomains)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO data_domain (id, tenant_id, package_id, name, description, data_type, domain_type, min_value, max_value, max_length, " +
                                                 "requires_data_description, data_source_type, configuration, data_source_configuration) VALUES (@id, @tenant, @package, @name, @description, " +
                                                 "@dataType, @domainType, @min, @max, @maxLength, @requires, @sourceType, @configuration, @sourceConfiguration)", context,
                    P(context, "id", domain.Id == Guid.Empty ? (domain.Id = Guid.NewGuid()) : domain.Id), P(context, "tenant", TenantId), P(context, "package", package.Id),
                    P(context, "name", domain.Name), P(context, "description", domain.Description), P(context, "dataType", domain.DataTypeName), P(context, "domainType", domain.DomainType),
                    P(context, "min", domain.MinValue), P(context, "max", domain.MaxValue), P(context, "maxLength", domain.MaxLength), P(context, "requires", domain.RequiresDataDescription),
                    P(context, "sourceType", domain.DataSourceType), P(context, "configuration", domain.Configuration), P(context, "sourceConfiguration", domain.DataSourceConfigurationXml));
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
                // Members and restrictions are replaced per role, after the role's row is written.
                UpdateRoleMembers(role, context);
                UpdateRoleRestrictions(role, context);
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
    
        #region The rest of IPackageDataAdapter

        public virtual void UpdatePackageContent(PackageBase packageBase, DataAccessContext context)
        {
            // Writes the row and replaces every item.
            UpdateAll(packageBase, context);
        }

        /// <summary>
        /// Persists the package with its items; without deleteItems, stored items the package does
        /// not hold are kept.
        /// </summary>
        public virtual void UpdateAll(PackageBase persistibleObject, bool deleteItems, DataAccessContext context)
        {
            Update(persistibleObject, context);
            if (!deleteItems)
            {
                // Stored items whose id the package lacks are appended to the package's own lists,
                // so the caller's lists grow. Data A held and A, B stored give [A, B] in
                // package.Data, and both are written back. The lists must not be null.
                var stored = new Package(persistibleObject.Id);
                FillItems(stored, context);
                persistibleObject.Data.AddRange(stored.Data.Where(d => persistibleObject.Data.All(o => o.Id != d.Id)));
                persistibleObject.Roles.AddRange(stored.Roles.Where(r => persistibleObject.Roles.All(o => o.Id != r.Id)));
                persistibleObject.DataDomains.AddRange(stored.DataDomains.Where(d => persistibleObject.DataDomains.All(o => o.Id != d.Id)));
                persistibleObject.CustomForms.AddRange(stored.CustomForms.Where(f => persistibleObject.CustomForms.All(o => o.Id != f.Id)));
                persistibleObject.Parameters.AddRange(stored.Parameters.Where(p => persistibleObject.Parameters.All(o => o.Id != p.Id)));
            }
            UpdateItems(persistibleObject, context);
        }

        /// <summary>
        /// Refuses to delete a package that someone has checked out.
        /// </summary>
        public virtual void VerifyPackageCanBeDeleted(PackageBase packageBase, DataAccessContext context)
        {
            // Any check-out user blocks deletion, whoever asks.
            if (GetCheckoutUser(packageBase, context) != null)
                throw new Qframework.Common.Exceptions.FunctionalException("Package " + packageBase.Id + " is checked out.");
        }

        public virtual void FillData(PackageBase packageBase, DataAccessContext context)
        {
            packageBase.Data = GetData(packageBase.Id, context);
        }

        public virtual void FillData(PackageBase packageBase, PackageInfoFillStyle fillStyle, DataAccessContext context)
        {
            // The data of every package the style reaches, in reach order.
            packageBase.Data = Reach(packageBase.Id, fillStyle, context).SelectMany(id => GetData(id, context)).ToList();
        }

        /// <summary>
        /// The data of the package and the packages above it; with data types, only data whose
        /// domain is of one of them.
        /// </summary>
        public virtual void FillDataWholeBranch(PackageBase packageBase, List<string> dataTypes, DataAccessContext context)
        {
            var branch = GetPackageParents(packageBase.Id, context);
            var data = branch.SelectMany(id => GetData(id, context));
            // With no data types, all data are kept. Filtering looks up domains only in the
            // branch, so data whose domain sits outside it, or with no domain, are dropped.
            if (dataTypes != null && dataTypes.Count > 0)
            {
                var domains = branch.SelectMany(id => GetDataDomains(id, context)).ToDictionary(d => d.Id, d => d.DataTypeName);
                data = data.Where(d => domains.ContainsKey(d.DomainId) && dataTypes.Contains(domains[d.DomainId]));
            }
            packageBase.Data = data.ToList();
        }

        public virtual void FillRoles(PackageBase packageBase, DataAccessContext context)
        {
            packageBase.Roles = GetRoles(packageBase.Id, context);
        }

        public virtual void FillRoles(PackageBase packageBase, PackageInfoFillStyle fillStyle, DataAccessContext context)
        {
            packageBase.Roles = Reach(packageBase.Id, fillStyle, context).SelectMany(id => GetRoles(id, context)).ToList();
        }

        public virtual void FillRolesWholeBranch(PackageBase packageBase, DataAccessContext context)
        {
            // The Parents reach holds the package itself and every package above it.
            FillRoles(packageBase, PackageInfoFillStyle.Parents, context);
        }

        /// <summary>
        /// The package alone, with the packages under it, or with the packages above it.
        /// </summary>
        private List<Guid> Reach(Guid packageId, PackageInfoFillStyle fillStyle, DataAccessContext context)
        {
            if (fillStyle == PackageInfoFillStyle.Parents)
                return GetPackageParents(packageId, context);
            var reach = new List<Guid> { packageId };
            // Children are gathered breadth-first as the list grows: P with children A and B, and
            // A's child C, gives [P, A, B, C]. Any other style gives the package alone.
            if (fillStyle == PackageInfoFillStyle.Children)
                for (int i = 0; i < reach.Count; i++)
                    reach.AddRange(GetChildren(reach[i], context));
            return reach;
        }

        public virtual Guid GetPackageId(long correlativeId, DataAccessContext context)
        {
            object id = DataAccessHelper.ExecuteScalar("SELECT id FROM package WHERE tenant_id = @tenant AND correlative_id = @correlative", context,
                P(context, "tenant", TenantId), P(context, "correlative", correlativeId));
            // Guid.Empty when the tenant has no package with that number.
            return id == null ? Guid.Empty : (Guid)id;
        }

        public virtual bool IsValidPackageLogEntriesCount(PackageBase packageBase, int entriesCount, DataAccessContext context)
        {
            // True only while the count is below the limit: 3 entries with a limit of 3 give
            // false.
            return Convert.ToInt32(DataAccessHelper.ExecuteScalar("SELECT count(*) FROM package_log WHERE tenant_id = @tenant AND package_id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", packageBase.Id))) < entriesCount;
        }

        /// <summary>
        /// Locks the package's row until the context's transaction ends.
        /// </summary>
        public virtual void LockPackage(Guid packageId, DataAccessContext context)
        {
            // The row lock lasts until the transaction ends; without one, the statement commits by
            // itself and the lock ends at once.
            DataAccessHelper.ExecuteScalar("SELECT id FROM package WHERE tenant_id = @tenant AND id = @id FOR UPDATE", context,
                P(context, "tenant", TenantId), P(context, "id", packageId));
        }

        /// <summary>
        /// The row lock of LockPackage ends with the transaction, so there is nothing to release.
        /// </summary>
        public virtual void ReleasePackage(Guid packageId, DataAccessContext context)
        {
        }

        public virtual void FillCustomForms(PackageBase packageBase, DataAccessContext context)
        {
            packageBase.CustomForms = GetCustomForms(packageBase.Id, context);
        }

        public virtual void FillDataDomain(PackageBase packageBase, DataAccessContext context)
        {
            packageBase.DataDomains = GetDataDomains(packageBase.Id, context);
        }

        public virtual void FillTemplateParameters(PackageBase packageBase, DataAccessContext context)
        {
            packageBase.Parameters = GetParameters(packageBase.Id, context);
        }

        public virtual void FillWorklets(PackageBase packageBase, DataAccessContext context)
        {
            throw new NotSupportedException("Template worklets come with the flows area.");
        }

        public virtual void FillIntegrations(PackageBase packageBase, DataAccessContext context)
        {
            throw new NotSupportedException("Template integrations are not stored yet.");
        }

        public virtual void FillEvents(PackageBase packageBase, DataAccessContext context)
        {
            throw new NotSupportedException("Template event handlers are not stored yet.");
        }

        public virtual void FillValidations(PackageBase packageBase, DataAccessContext context)
        {
            throw new NotSupportedException("Template validations are not stored yet.");
        }

        public virtual void FillBots(PackageBase packageBase, DataAccessContext context)
        {
            throw new NotSupportedException("Template bots are not stored yet.");
        }

        public virtual List<Guid> GetPackageChildrenRestrictedByPermission(Guid packageId, Guid userId, string requiredOperation, DataAccessContext context)
        {
            throw new NotSupportedException("Package permissions come with the organization area.");
        }

        public virtual List<Guid> GetPackageChildVersionsRestrictedByPermission(Guid packageId, Guid userId, string requiredOperation, DataAccessContext context)
        {
            throw new NotSupportedException("Package permissions come with the organization area.");
        }

        public virtual bool Exists(PackageLink packageLink, DataAccessContext context)
        {
            throw new NotSupportedException("Package links come with the lists area.");
        }

        public virtual bool Exists(PackageBase packageBase, DataAccessContext context)
        {
            return Exists(packageBase.Id, context);
        }

        public virtual void FillChildrenForTree(PackageBase packageBase, List<Guid> childsToRetrieve, DataAccessContext context)
        {
            // Ids the tenant has no package for are dropped.
            packageBase.Children = childsToRetrieve.Select(id => GetPackageById(id, context)).Where(p => p != null).ToList();
        }

        public virtual List<PackageBase> GetPackagesOwnedByUser(User user, DataAccessContext context)
        {
            return PackagesOfUser("owner_id", user, context);
        }

        public virtual List<PackageBase> GetPackagesCreatedByUser(User user, DataAccessContext context)
        {
            return PackagesOfUser("created_by", user, context);
        }

        public virtual List<PackageBase> GetPackagesModifiedByUser(User user, DataAccessContext context)
        {
            return PackagesOfUser("modified_by", user, context);
        }

        public virtual List<PackageBase> GetPackagesCheckedOutByUser(User user, DataAccessContext context)
        {
            return PackagesOfUser("checkout_by", user, context);
        }

        private List<PackageBase> PackagesOfUser(string column, User user, DataAccessContext context)
        {
            var ids = new List<Guid>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id FROM package WHERE tenant_id = @tenant AND " + column + " = @user ORDER BY name", context,
                P(context, "tenant", TenantId), P(context, "user", user.Id)))
            {
                while (reader.Read())
                    ids.Add(reader.GetGuid(0));
            }
            // One GetPackageById per id, keeping the name order.
            return ids.ConvertAll(id => GetPackageById(id, context));
        }

        /// <summary>
        /// The log entries of the packages the user created, newest first.
        /// </summary>
        public virtual List<PackageLogEntry> GetLogEntriesWithUser(User user, DataAccessContext context)
        {
            var packages = GetPackagesCreatedByUser(user, context);
            // Newest first by time; equal times fall back to the higher id.
            return packages.SelectMany(p => GetLogEntries(p, context)).OrderByDescending(e => e.Time).ThenByDescending(e => e.Id).ToList();
        }

        public virtual Dictionary<Guid, string> GetTemplateVersionNames(List<Guid> versionIdList, DataAccessContext context)
        {
            var names = new Dictionary<Guid, string>();
            // Repeated ids are queried once; ids that are not versions of the tenant are left out
            // of the result.
            foreach (Guid id in versionIdList.Distinct())
            {
                object name = DataAccessHelper.ExecuteScalar("SELECT name FROM package WHERE tenant_id = @tenant AND id = @id AND package_type = 'Version'", context,
                    P(context, "tenant", TenantId), P(context, "id", id));
                if (name != null)
                    names[id] = (string)name;
            }
            return names;
        }

        /// <summary>
        /// The versions the user acted on last, most recent first.
        /// </summary>
        public virtual List<Guid> GetUserRecentTemplateVersions(Guid userId, DataAccessContext context)
        {
            var versions = new List<Guid>();
            // The ten versions whose latest log entry has the highest id; the order follows log
            // ids, not logged_at.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT l.package_id FROM package_log l JOIN package p ON p.id = l.package_id AND p.package_type = 'Version' " +
                "WHERE l.tenant_id = @tenant AND l.user_id = @user GROUP BY l.package_id ORDER BY max(l.id) DESC LIMIT 10", context,
                P(context, "tenant", TenantId), P(context, "user", userId)))
            {
                while (reader.Read())
                    versions.Add(reader.GetGuid(0));
            }
            return versions;
        }

        #endregion

        public virtual void UpdateRoleMembers(TemplateRole role, DataAccessContext context)
        {
            // Replaces all members of the role; a null type is stored as an empty string.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_role_member WHERE role_id = @role", context, P(context, "role", role.Id));
            foreach (var member in role.Members)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_role_member (role_id, member_id, member_type, name) VALUES (@role, @member, @type, @name)", context,
                    P(context, "role", role.Id), P(context, "member", member.Id), P(context, "type", member.Type ?? string.Empty), P(context, "name", member.Name));
        }

        public virtual void UpdateRoleRestrictions(TemplateRole role, DataAccessContext context)
        {
            // A null rule is stored as an empty string, since GetRoles reads rule with GetString,
            // which throws on NULL.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_role_restriction WHERE role_id = @role", context, P(context, "role", role.Id));
            foreach (var restriction in role.Restrictions)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_role_restriction (role_id, security_member_id, rule) VALUES (@role, @member, @rule)", context,
                    P(context, "role", role.Id), P(context, "member", restriction.SecurityMemberId), P(context, "rule", restriction.Rule ?? string.Empty));
        }
}
}
