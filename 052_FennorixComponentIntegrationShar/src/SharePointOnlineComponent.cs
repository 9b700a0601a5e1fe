/*
 * The SharePoint Online form of the component, built from explicit values, a template parameter,
 * or a dictionary of settings. `InitializationCode` emits a connection configuration and opens a
 * `using` block around a `ClientContext`, which the base `EndingCode` closes. `ExecuteQuery` sends
 * metadata queries to `SPListDataSource`, or to `ExecuteQueryFunc` when one is set.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.ComponentIntegration.SharePointIntegration.Properties;
using Fennorix.DataSource.Design;
using Qframework.Common;
using System;
using System.Collections.Generic;

namespace Fennorix.ComponentIntegration.SharePointIntegration
{
	public class SharePointOnlineComponent : SharePointComponentBase
	{
		public SharePointOnlineComponent(string siteUrl, string userName, string password, Guid listId)
			: base(siteUrl, userName, password, listId)
		{
		}

        public SharePointOnlineComponent(TemplateParameterMessage parameter)
        {
            // Keeping the parameter makes `InitializationCode` emit code that reads the
            // configuration at run time instead of literal values.
            _spConnectionParameter = parameter;
            Guid listId;
            SiteUrl = parameter.GetSharePointOnlineSiteUrl(out _userName, out _password, out listId);
            ListId = listId;
        }

		/// <summary>
		/// A non-null parameter takes precedence. Otherwise the dictionary must hold `SiteUrl`,
		/// `UserName`, `Password` and `ListId`. A missing key throws `KeyNotFoundException`, and a
		/// malformed `ListId` makes `Guid.Parse` throw `FormatException`.
		/// </summary>
		public SharePointOnlineComponent(TemplateParameterMessage parameter, Dictionary<string, string> parameterConfig)
		{
            if (parameter != null)
            {
                _spConnectionParameter = parameter;
                Guid listId;
                SiteUrl = parameter.GetSharePointOnlineSiteUrl(out _userName, out _password, out listId);
                ListId = listId;
            }
            else
            {
                SiteUrl = parameterConfig["SiteUrl"];
                _userName = parameterConfig["UserName"];
                _password = parameterConfig["Password"];
                ListId = Guid.Parse(parameterConfig["ListId"]);
            }
		}

		public override string InitializationCode()
		{
            IndentedStringBuilder sb = new IndentedStringBuilder();
			// With a template parameter, the generated code looks it up by name. Otherwise the
			// site URL, user and password are embedded as escaped string literals, with null
			// written as an empty string.
			if (_spConnectionParameter != null)
			{
                sb.AppendLineFormat("SPConnectionConfiguration config{0} = Host.GetTemplateParameter(\"{1}\").GetSPOnlineConnectionConfiguration();", CodeFriendlyComponentName, _spConnectionParameter.Name);
            }
            else
            {
                sb.AppendFormat("SPConnectionConfiguration config{0} = new SPConnectionConfiguration();\n",
                    CodeFriendlyComponentName);
                sb.AppendFormat("config{0}.SiteUrl = \"{1}\";\n",
                    CodeFriendlyComponentName, SharePointIntegrationCall.EscapeForStringConstant(SiteUrl ?? string.Empty));
                sb.AppendFormat("config{0}.UserName = \"{1}\";\n",
                    CodeFriendlyComponentName, SharePointIntegrationCall.EscapeForStringConstant(_userName ?? string.Empty));
                sb.AppendFormat("config{0}.Password = \"{1}\";\n",
                    CodeFriendlyComponentName, SharePointIntegrationCall.EscapeForStringConstant(_password ?? string.Empty));
                sb.AppendFormat("config{0}.ListId = new Guid(\"{1}\");\n",
                    CodeFriendlyComponentName, ListId);
            }

            // The doubled braces in the format produce one literal opening brace, and that block
            // stays open until `EndingCode`.
            sb.AppendFormat("using (ClientContext client{0} = SharePointHelper.CreateOnlineClientContext(config{0}.SiteUrl, config{0}.UserName, config{0}.Password))\n{{\n",
                CodeFriendlyComponentName);
            return sb.ToString();
        }

        public override System.Data.DataSet ExecuteQuery(string query)
        {
            if (ExecuteQueryFunc == null)
            {
                // The literal `false` and `true` arguments reappear as the strings "false" and
                // "true" in the alternate path.
                return SPListDataSource.ExecuteQuery(SiteUrl, false, _userName, _password, ListId,
                        query, true);
            }
            else
            {
                // The delegate gets seven strings in the same order as the data source call: site
                // URL, "false", user, password, list id, query, "true".
                string[] parameters = { SiteUrl, "false", _userName, _password, ListId.ToString(), query, "true" };
                return ExecuteQueryFunc.Invoke(parameters);
            }
        }
    }
}
