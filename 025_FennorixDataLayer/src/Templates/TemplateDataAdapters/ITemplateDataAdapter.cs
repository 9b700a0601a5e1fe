using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateDataAdapters
{
    /// <summary>
    /// Defines the interface for template data adapters
    /// </summary>
    public interface ITemplateDataAdapter : IDataAdapter<Template>
    {
        /// <summary>
        /// Completes the provided template with template versions from the database
        /// </summary>
        void FillTemplateVersions(Template template, DataAccessContext context);

        /// <summary>
        /// Completes the provided template with stages from the database
        /// </summary>
        void FillStages(Template template, DataAccessContext context);

        /// <summary>
        /// Updates the content of the package that holds the template, mirroring the package
        /// adapter member of the same name.
        /// </summary>
        void UpdatePackageContent(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Writes the template's stages to the database; the stages are expected to be filled
        /// beforehand, see FillStages.
        /// </summary>
        void UpdateStages(Template template, DataAccessContext context);

        /// <summary>
        /// Updates the template record itself, without its stages or package content.
        /// </summary>
        void UpdateTemplate(Template template, DataAccessContext context);

        /// <summary>
        /// Updates only the setting that controls error-flow notification for the template.
        /// </summary>
        void UpdateNotifyErrorFlows(Template template, DataAccessContext context);

        /// <summary>
        /// Persists the template with all its content; deleteItems controls whether stored items
        /// are removed, so it should be true only when the template was fully filled.
        /// </summary>
        void UpdateAll(Template persistibleObject, bool deleteItems, DataAccessContext context);

        /// <summary>
        /// Reads the temporary state stored for the template's package.
        /// </summary>
        PackageRequestResponse GetPackageTemp(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Reads the temporary state stored for the template of that id.
        /// </summary>
        PackageRequestResponse GetTemplateTemp(System.Guid templateId, DataAccessContext context);
        
        /// <summary>
        /// Writes temporary package state back to the database; pairs with GetPackageTemp.
        /// </summary>
        void UpdatePackageTemp(PackageRequestResponse packageRequest, DataAccessContext context);

    }
}
