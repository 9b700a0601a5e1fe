/*
 * Connects a component to one SharePoint list, taking the site URL, credential mode, user name,
 * password and list id from direct arguments, a template parameter message or a string dictionary.
 * InitializationCode emits C# source that builds an SPConnectionConfiguration and opens a
 * ClientContext using block. ExecuteQuery runs a query against the same settings, through
 * ExecuteQueryFunc when that delegate is set.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Qframework.Common;
using Fennorix.DataSource.Design;
using Fennorix.BusinessLayer.Messages;

namespace Fennorix.ComponentIntegration.SharePointIntegration
{
    public class SharePointComponent: SharePointComponentBase
    {
        /// <summary>
        /// Set by every constructor and passed on both to generated code and to queries.
        /// </summary>
        private bool _useNetworkCredentials;

        public SharePointComponent(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId)
            : base(siteUrl, userName, password, listId)
        {
            _useNetworkCredentials = useNetworkCredentials;
        }

        public SharePointComponent(TemplateParameterMessage parameter)
        {
            _spConnectionParameter = parameter;
            Guid listId;
            // All connection settings come back through out arguments, so the base constructor
            // with no arguments is used here.
            SiteUrl = parameter.GetSharePointSiteUrl(out _useNetworkCredentials, out _userName, out _password, out listId);
            ListId = listId;
        }

        public SharePointComponent(TemplateParameterMessage parameter, 
                                    Dictionary<string, string> parameterConfig)
        {
            if(parameter != null)
            {
                _spConnectionParameter = parameter;
                Guid listId;
                SiteUrl = parameter.GetSharePointSiteUrl(out _useNetworkCredentials, out _userName, out _password, out listId);
                ListId = listId;
            }
            else
            {
                // Each of the five keys must be present, or the indexer throws
                // KeyNotFoundException; Boolean.Parse and Guid.Parse throw FormatException on
                // malformed text.
                SiteUrl = parameterConfig["SiteUrl"];
                _useNetworkCredentials = Boolean.Parse(parameterConfig["UseNetworkCredentials"]);
                _userName = parameterConfig["UserName"];
                _password = parameterConfig["Password"];
                ListId = Guid.Parse(parameterConfig["ListId"]);
            }
        }

        public override string InitializationCode()
        {
            var code = new IndentedStringBuilder();
            // With a template parameter, the generated code reads the settings at run time by
            // parameter name instead of embedding them as literals.
            if(_spConnectionParameter != null)
                code.AppendLineFormat("SPConnectionConfiguration config{0} = Host.GetTemplateParameter(\"{1}\").GetSPConnectionConfiguration();", CodeFriendlyComponentName, _spConnectionParameter.Name);
            else
                code.AppendFormat(@"SPConnectionConfiguration config{0} = new SPConnectionConfiguration();
config{0}.SiteUrl = ""{1}"";
config{0}.UseNetworkCredentials = bool.Parse(""{2}"");
config{0}.UserName = ""{3}"";
config{0}.Password = ""{4}"";
config{0}.ListId = new Guid(""{5}"");
", CodeFriendlyComponentName, SharePointIntegrationCall.EscapeForStringConstant(SiteUrl ?? string.Empty), _useNetworkCredentials, SharePointIntegrationCall.EscapeForStringConstant(_userName ?? string.Empty), SharePointIntegrationCall.EscapeForStringConstant(_password ?? string.Empty), ListId);

            // The emitted text ends with an open brace, so the caller must close the using block;
            // the CodeFriendlyComponentName suffix keeps variable names distinct when several
            // components generate code together.
            code.AppendFormat("using (ClientContext client{0} = SharePointHelper.CreateClientContext(config{0}.SiteUrl, config{0}.UseNetworkCredentials, config{0}.UserName, config{0}.Password))\n{{\n", CodeFriendlyComponentName);
            return code.ToString();
        }

        public override DataSet ExecuteQuery(string query)
        {
            if(ExecuteQueryFunc == null)
                return SPListDataSource.ExecuteQuery(SiteUrl, _useNetworkCredentials, _userName, _password, ListId, query, false);
            else
            {
                // The delegate receives six strings in this fixed order, with the flag as "True"
                // or "False".
                var parameters = new String[] { SiteUrl, _useNetworkCredentials.ToString(), _userName, _password, ListId.ToString(), query };
                return ExecuteQueryFunc(parameters);
            }
        }
    }
}
