using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization.UserDataAdapters
{
    /// <summary>
    /// A tenant's users in portable SQL.
    /// </summary>
    public class UserDataAdapter : GenericDataAdapter<User>
    {
        private const string UserColumns = "id, login_name, name, email, password_hash, culture, ui_culture, enabled FROM app_user WHERE tenant_id = @tenant";

        protected override void FillImplementation(User persistibleObject, DataAccessContext context)
        {
            Read(persistibleObject, "SELECT " + UserColumns + " AND id = @key", persistibleObject.Id, context);
        }

        protected override void DropImplementation(User persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE app_user SET enabled = false WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// Fills the user whose login name is set; false when the tenant has no such user.
        /// </summary>
        public virtual bool FillForLogon(User user, DataAccessContext context)
        {
            return Read(user, "SELECT " + UserColumns + " AND lower(login_name) = lower(@key)", user.LoginName, context);
        }

        /// <summary>
        /// The operations the user's roles allow in a tool.
        /// </summary>
        public virtual List<string> GetToolSecurityDescriptor(User user, string toolName, DataAccessContext context)
        {
            const string sql = "SELECT DISTINCT o.operation FROM security_role_tool_operation o " +
                               "JOIN security_role_member m ON m.role_id = o.role_id JOIN security_role r ON r.id = o.role_id " +
                               "WHERE r.tenant_id = @tenant AND m.user_id = @user AND o.tool_name = @tool ORDER BY o.operation";
            var operations = new List<string>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "user", user.Id),
                DataAccessHelper.CreateParameter(context, "tool", toolName)))
            {
                while (reader.Read())
                    operations.Add(reader.GetString(0));
            }
            return operations;
        }

        private bool Read(User user, string sql, object key, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "key", key)))
            {
                if (!reader.Read())
                    return false;
                user.Id = reader.GetGuid(0);
                user.TenantId = TenantId;
                user.LoginName = reader.GetString(1);
                user.Name = reader.GetString(2);
                user.Email = reader.IsDBNull(3) ? null : reader.GetString(3);
                user.PasswordHash = reader.IsDBNull(4) ? null : reader.GetString(4);
                user.CultureName = reader.GetString(5);
                user.UICultureName = reader.GetString(6);
                user.Enabled = reader.GetBoolean(7);
                return true;
            }
        }
    }
}
