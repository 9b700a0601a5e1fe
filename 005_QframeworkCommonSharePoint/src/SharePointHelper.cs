namespace Qframework.Common.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    using Microsoft.SharePoint.Client;
    using Microsoft.SharePoint.Client.Utilities;

    /// <summary>
    /// The share point helper.
    /// </summary>
    public static class SharePointHelper
    {
        #region Public Methods and Operators

        /// <summary>
        /// The get field value.
        /// </summary>
        /// <param name="dataValues">
        /// The data values.
        /// </param>
        /// <param name="dataType">
        /// The data type.
        /// </param>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public static object GetFieldValue(List<string> dataValues, Type dataType, Field field)
        {
            // Only the first value counts unless the column is a multi-user column; a null first
            // value yields null even if later values exist.
            if (dataValues.Count == 0 || dataValues[0] == null)
            {
                return null;
            }

            if (field is FieldDateTime)
            {
                if (dataType == typeof(TimeSpan) || dataType == typeof(DateTime))
                {
                    // The parsed date is converted to UTC before formatting, so the stored value
                    // does not shift with the server's time zone.
                    var dateTime1 = GlobalizationHelper.ParseDateTime(dataValues[0]); // #GMT to UTC Conversion
                    dateTime1 = dateTime1.ToUniversalTime();

                    return GlobalizationHelper.GetString(dateTime1, true);
                }
            }

            var fieldUrl = field as FieldUrl;
            if (fieldUrl != null && dataType == typeof(string))
            {
                // Text without ';' is not parsed and falls through as plain text. Only the first
                // two parts are used, so "a;b;c" loses "c".
                if (dataValues[0].Contains(';'))
                {
                    var array = dataValues[0].Split(';');
                    return new FieldUrlValue()
                               {
                                   Url = array[0],
                                   Description = array[1]
                               };
                }
            }


            // Each line of the first value becomes one choice; blank lines are dropped, so
            // "A\n\nB" gives two choices. A "\r\n" ending would leave the "\r" on each choice.
            if (field.TypeAsString == "MultiChoice")
            {
                var dataVal = dataValues[0].Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                return dataVal;
            }

            if (field is FieldUser)
            {
                if (field.TypeAsString == "UserMulti")
                {
                    var result = new List<object>();

                    foreach (var dataVal in dataValues)
                    {
                        // Every value opens its own connection and runs its own query, so a column
                        // with five people costs five server round trips.
                        var id = ResolvePrincipalId(dataVal, field.Context);
                        // Names that resolve to nothing are dropped rather than failing the whole
                        // value, so the array can come back empty.
                        if (id > 0)
                        {
                            result.Add(new FieldUserValue { LookupId = id });
                        }
                    }

                    return result.ToArray();
                }

                var userId = ResolvePrincipalId(dataValues[0], field.Context);
                if (userId > 0)
                {
                    return userId;
                }

                // When no principal matches, the raw text is returned unchanged for the server to
                // accept or reject.
                return dataValues[0];
            }

            return dataValues[0];
        }

        private static int ResolvePrincipalId(string search, ClientRuntimeContext client)
        {
            // A separate context is created so that ExecuteQuery here never runs queries still
            // pending on the caller's context. It reuses the caller's URL and credentials.
            using (var customClientContext = CreateClientContext(client.Url, client.Credentials))
            {
                var resolvePrincipal = Utility.ResolvePrincipal(
                    customClientContext,
                    customClientContext.Web,
                    search,
                    PrincipalType.All,
                    PrincipalSource.All,
                    null,
                    false);
                customClientContext.ExecuteQuery();

                // Value is null when the search matches no user or group; 0 then stands for "not
                // found", since real principal ids are positive.
                if (resolvePrincipal.Value != null)
                {
                    return resolvePrincipal.Value.PrincipalId;
                }
            }

            return 0;
        }

        private static ClientContext CreateClientContext(string siteUrl, ICredentials credentials)
        {
            var ctx = new ClientContext(siteUrl) { AuthenticationMode = ClientAuthenticationMode.Default };
            ctx.Credentials = credentials;

            return ctx;
        }

        /// <summary>
        /// The create client context.
        /// </summary>
        /// <param name="siteUrl">
        /// The site url.
        /// </param>
        /// <param name="useNetworkCredentials">
        /// The use network credentials.
        /// </param>
        /// <returns>
        /// The <see cref="ClientContext"/>.
        /// </returns>
        public static ClientContext CreateClientContext(
            string siteUrl,
            bool useNetworkCredentials,
            string userName,
            string password)
        {
            var clientContext = new ClientContext(siteUrl) { AuthenticationMode = ClientAuthenticationMode.Default };
            clientContext.Credentials = useNetworkCredentials
                                            ? CredentialCache.DefaultNetworkCredentials
                                            : Impersonator.CreateNetworkCredential(userName, password);
            return clientContext;
        }

        /// <summary>
        /// The create online client context.
        /// </summary>
        /// <param name="siteUrl">
        /// The site url.
        /// </param>
        /// <param name="userName">
        /// The user name.
        /// </param>
        /// <param name="password">
        /// The password.
        /// </param>
        /// <returns>
        /// The <see cref="ClientContext"/>.
        /// </returns>
        public static ClientContext CreateOnlineClientContext(string siteUrl, string userName, string password)
        {
            var clientContext = new ClientContext(siteUrl) { AuthenticationMode = ClientAuthenticationMode.Default };
            // The plain password is wrapped in a SecureString through NetworkCredential, because
            // SharePointOnlineCredentials needs one.
            clientContext.Credentials = new SharePointOnlineCredentials(userName, new NetworkCredential(string.Empty, password).SecurePassword);
            return clientContext;
        }

        /// <summary>
        /// The get field.
        /// </summary>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <param name="fields">
        /// The fields.
        /// </param>
        /// <returns>
        /// The <see cref="Field"/>.
        /// </returns>
        public static Field GetField(string fieldName, FieldCollection fields)
        {
            // Matching uses the internal name, compared exactly and case-sensitively; the first
            // match wins and null means none. The collection has to be loaded already.
            foreach (var field in fields)
            {
                if (field.InternalName == fieldName)
                {
                    return field;
                }
            }

            return null;
        }

        /// <summary>
        /// The get file system object type.
        /// </summary>
        /// <param name="contentTypeId">
        /// The content type id.
        /// </param>
        /// <returns>
        /// The <see cref="FileSystemObjectType"/>.
        /// </returns>
        public static FileSystemObjectType GetFileSystemObjectType(string contentTypeId)
        {
            // Folder content type ids begin with "0x0120", and derived folder types extend that
            // prefix. A null or empty id counts as a file.
            return !string.IsNullOrEmpty(contentTypeId) && contentTypeId.StartsWith(
                "0x0120",
                StringComparison.OrdinalIgnoreCase) ? FileSystemObjectType.Folder : FileSystemObjectType.File;
        }

        #endregion
    }
}
