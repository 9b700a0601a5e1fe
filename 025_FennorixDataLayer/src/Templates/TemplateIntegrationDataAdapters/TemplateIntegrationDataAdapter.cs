using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateIntegrationDataAdapters
{
    public class TemplateIntegrationDataAdapter : PackageItemDataAdapter<TemplateIntegration>, ITemplateIntegrationDataAdapter
    {
        /// <summary>
        /// The parameters as the XML a bot's or an integration's configuration holds: &lt;Parameters&gt;&lt;Parameter Id="" Name="" /&gt;...&lt;/Parameters&gt;.
        /// </summary>
        public static string GetXmlFromParameters(List<TemplateIntegrationParameter> parameters)
        {
            return new System.Xml.Linq.XElement("Parameters", parameters.Select(p => new System.Xml.Linq.XElement("Parameter", new System.Xml.Linq.XAttribute("Id", p.Id), new System.Xml.Linq.XAttribute("Name", p.Name ?? string.Empty))))
                .ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The package's integrations; fillAll changes nothing, as each row holds the whole integration.
        /// </summary>
        public List<TemplateIntegration> GetIntegrations(PackageBase package, bool fillAll, DataAccessContext context)
        {
            return GetItems(package.Id, context);
        }

        /// <summary>
        /// Stores the integration with its operation versions, which the PostgreSQL row holds in the integration's configuration.
        /// </summary>
        protected virtual void UpdateAllImplementation(TemplateIntegration persistibleObject, DataAccessContext context)
        {
            UpdateImplementation(persistibleObject, context);
        }

        protected static string GetConfigurationXml(TemplateIntegration integration)
        {
            return integration.Configuration;
        }

        /// <summary>
        /// Reads an integration from a row of the Oracle schema's FENNORIX_AGENTINTEGRATION, its XML fields selected as configInfo and integrationInfo.
        /// </summary>
        protected static void ReadTemplateIntegration(TemplateIntegration integration, System.Data.IDataReader reader)
        {
            integration.Id = new System.Guid(System.Convert.ToString(reader["Id"]));
            integration.PackageId = new System.Guid(System.Convert.ToString(reader["ContainerId"]));
            integration.Name = System.Convert.ToString(reader["Name"]);
            integration.Description = reader["Description"] as string;
            integration.ProductionOperationName = reader["ProdOpName"] as string;
            integration.Configuration = reader["configInfo"] as string;
            if (reader["integrationInfo"] is string parameters)
                integration.Parameters = System.Xml.Linq.XElement.Parse(parameters).Elements("Parameter")
                    .Select(p => new TemplateIntegrationParameter { Id = new System.Guid((string)p.Attribute("Id")), Name = (string)p.Attribute("Name") }).ToList();
        }

        public virtual List<TemplateIntegration> GetParentsIntegrations(PackageBase package, DataAccessContext context)
        {
            return GetParentsItems(package, context);
        }
    }
}
