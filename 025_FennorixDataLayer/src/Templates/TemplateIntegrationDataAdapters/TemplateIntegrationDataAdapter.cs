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

        public virtual List<TemplateIntegration> GetParentsIntegrations(PackageBase package, DataAccessContext context)
        {
            return GetParentsItems(package, context);
        }
    }
}
