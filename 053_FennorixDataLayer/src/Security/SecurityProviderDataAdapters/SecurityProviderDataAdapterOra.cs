/*
 * Saves an authentication provider record to an Oracle table as an upsert scoped to the adapter's
 * TenantId. Before writing, a Microsoft-type provider is refused with a functional error when
 * ExistsOAuthProvider reports one for its Id. An object that has an Id is first updated by its
 * directory, provider and tenant keys. If no row changes, or the Id was empty, the row is inserted
 * instead. The additional info goes through an OraHelper XML expression plus a matching parameter,
 * and each parameter array is disposed in a finally block whether or not the command throws.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Oracle;
using Fennorix.DataLayer.Properties;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Qframework.Common.Logging;

namespace Fennorix.DataLayer.Security.SecurityProviderDataAdapters
{
    public class SecurityProviderDataAdapterOra : SecurityProviderDataAdapter
    {
        /// <summary>
        /// Takes the object to persist and the DataAccessContext, which is passed to every helper
        /// call so all statements run through it. It may change persistibleObject.Id as a side
        /// effect.
        /// </summary>
        protected override void UpdateImplementation(SecurityProvider persistibleObject, DataAccessContext context)
        {

            // The comparison is an exact, case-sensitive match against the enum name, so a
            // DirectoryType spelled any other way skips this check. The check runs before a new Id
            // is generated, so for a new object it is made with Guid.Empty.
            if (persistibleObject.DirectoryType == Qframework.Common.DirectoryServicesType.Microsoft.ToString() && ExistsOAuthProvider(persistibleObject.Id, context))
            {
                throw new FunctionalException(Resources.OnlyOneGoogleMicrosoftProviderPerTenantAllowed);
            }

            // The same value expression is spliced into both the update and the insert, so the XML
            // column is written by either path. It has to stay in step with the NvlXml parameter
            // added to each parameter list.
            var verifystatements = OraHelper.NvlXmlParam("AdditionalInfoXml", persistibleObject.AdditionalInfo);
            // Stays false when the update is skipped, which is what lets the insert branch below
            // also run for new objects.
            bool updateSuccess = false;

            // Guid.Empty marks an object that has not been stored yet; only objects with a real Id
            // try the update first.
            if (persistibleObject.Id != Guid.Empty)
            {
                var strSql = @"
update F_TBL_AUTHENTICATION_PROVIDER set
NAME = :NAME,
DESCRIPTION = :DESCRIPTION,
DIRECTORY_TYPE = :DIRECTORY_TYPE,
IS_ENABLED = :IS_ENABLED,
FQDN = :FQDN,
NETBIOS_NAME = :NETBIOS_NAME,
ADDITIONAL_INFO = " + verifystatements + @",
CLIENT_ID = :CLIENT_ID,
AUTHORITY_AUDIENCE = :AUTHORITY_AUDIENCE
where DIRECTORY_ID = :DIRECTORY_ID and PROVIDER_ID = :PROVIDER_ID and TENANT_ID = :TENANT_ID
";

                var updateParams = new[]{
                        new OracleParameter(":NAME", OracleDbType.Varchar2,128, persistibleObject.Name, ParameterDirection.Input),
                        new OracleParameter(":DESCRIPTION", OracleDbType.Varchar2, persistibleObject.Description, ParameterDirection.Input),
                        new OracleParameter(":DIRECTORY_TYPE", OracleDbType.Varchar2, persistibleObject.DirectoryType , ParameterDirection.Input),
                        new OracleParameter(":IS_ENABLED", OracleDbType.Decimal, Convert.ToInt32(persistibleObject.Enabled), ParameterDirection.Input),
                        new OracleParameter(":FQDN", OracleDbType.Varchar2,64, persistibleObject.Fqdn, ParameterDirection.Input),
                        new OracleParameter(":NETBIOS_NAME", OracleDbType.Varchar2,64, persistibleObject.NetBiosName, ParameterDirection.Input),
                        OraHelper.NvlXml("AdditionalInfoXml", persistibleObject.AdditionalInfo, context),
                        new OracleParameter(":CLIENT_ID", OracleDbType.Char, Convert.ToString(persistibleObject.ClientId), ParameterDirection.Input),
                        new OracleParameter(":AUTHORITY_AUDIENCE", OracleDbType.Varchar2,64, persistibleObject.AuthorityAudience, ParameterDirection.Input),
                        new OracleParameter(":DIRECTORY_ID", OracleDbType.Char, Convert.ToString(persistibleObject.DirectoryId), ParameterDirection.Input),
                        new OracleParameter(":PROVIDER_ID", OracleDbType.Char, Convert.ToString(persistibleObject.Id), ParameterDirection.Input),
                        new OracleParameter(":TENANT_ID", OracleDbType.Char, Convert.ToString(TenantId), ParameterDirection.Input),

                    };

                try
                {
                    // Counting affected rows tells a match from a miss. For example, an Id whose
                    // row belongs to another tenant updates 0 rows, which leaves updateSuccess
                    // false.
                    updateSuccess = OraHelper.ExecuteNonQuery(context, CommandType.Text, strSql, updateParams) > 0;
                }
                finally
                {
                    // Disposal runs even when ExecuteNonQuery throws. The exception then
                    // propagates and no insert is attempted.
                    OraHelper.DisposeOraParams(updateParams);
                }
            }

            // Reached for a new object or for an update that matched no row. In the second case
            // the row is inserted under the existing Id, so the caller's key is kept.
            if (persistibleObject.Id == Guid.Empty || !updateSuccess)
            {
                if (persistibleObject.Id == Guid.Empty)
                {
                    // The generated Id is written back onto the object, so the caller can read the
                    // key of the new row after the call.
                    persistibleObject.Id = Guid.NewGuid();
                }

                var sql = @"
insert into F_TBL_AUTHENTICATION_PROVIDER (
NAME,
DESCRIPTION,
DIRECTORY_TYPE,
IS_ENABLED,
FQDN,
NETBIOS_NAME,
ADDITIONAL_INFO,
PROVIDER_ID,
TENANT_ID,
CLIENT_ID,
AUTHORITY_AUDIENCE,
DIRECTORY_ID
)
values (
		:NAME,
		:DESCRIPTION,
		:DIRECTORY_TYPE,
		:IS_ENABLED,
		:FQDN,
		:NETBIOS_NAME,
		" + verifystatements + @",
		:PROVIDER_ID,
		:TENANT_ID,
		:CLIENT_ID,
		:AUTHORITY_AUDIENCE,
		:DIRECTORY_ID)";

                var parameters = new[]{
                        new OracleParameter(":NAME", OracleDbType.Varchar2,128, Convert.ToString(persistibleObject.Name), ParameterDirection.Input),
                        new OracleParameter(":DESCRIPTION", OracleDbType.Varchar2, persistibleObject.Description, ParameterDirection.Input),
                        new OracleParameter(":DIRECTORY_TYPE", OracleDbType.Varchar2, persistibleObject.DirectoryType , ParameterDirection.Input),
                        new OracleParameter(":IS_ENABLED", OracleDbType.Decimal, Convert.ToInt32(persistibleObject.Enabled) , ParameterDirection.Input),
                        new OracleParameter(":FQDN", OracleDbType.Varchar2,64, persistibleObject.Fqdn, ParameterDirection.Input),
                        new OracleParameter(":NETBIOS_NAME", OracleDbType.Varchar2, 64, persistibleObject.NetBiosName, ParameterDirection.Input),
                        OraHelper.NvlXml("AdditionalInfoXml", persistibleObject.AdditionalInfo, context),
                        new OracleParameter(":CLIENT_ID", OracleDbType.Char, Convert.ToString(persistibleObject.Id), ParameterDirection.Input),
                        new OracleParameter(":AUTHORITY_AUDIENCE", OracleDbType.Char, Convert.ToString(TenantId), ParameterDirection.Input),
                        new OracleParameter(":DIRECTORY_ID", OracleDbType.Char, Convert.ToString(persistibleObject.ClientId), ParameterDirection.Input),
                        new OracleParameter(":PROVIDER_ID", OracleDbType.Varchar2, 64, persistibleObject.AuthorityAudience, ParameterDirection.Input),
                        new OracleParameter(":TENANT_ID", OracleDbType.Char, Convert.ToString(persistibleObject.DirectoryId), ParameterDirection.Input),
                    };

                try
                {

                    // The affected row count is not checked here, so a failed insert shows up only
                    // as an exception from the helper.
                    OraHelper.ExecuteNonQuery(context, CommandType.Text, sql, parameters);
                }
                finally
                {
                    // As with the update, the parameters are released even if the insert throws.
                    OraHelper.DisposeOraParams(parameters);
                }


            }
        }
    }
}
