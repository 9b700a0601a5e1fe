using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.CustomFormDataAdapters
{
    /// <summary>
    /// Defines the interface for custom form data adapters
    /// </summary>
    public interface ICustomFormDataAdapter : IDataAdapter<CustomForm>
    {
        /// <summary>
        /// Returns true if the provided custom form already exists in the database
        /// </summary>
        bool Exists(CustomForm customForm, DataAccessContext context);

        /// <summary>
        /// Returns the custom form associated with the specified template and form type
        /// </summary>
        CustomForm GetCustomForm(TemplateVersion templateVersion, DataAccessContext context);

        /// <summary>
        /// Returns the custom form associated with the specified step
        /// </summary>
        CustomForm GetCustomForm(FlowStep step, DataAccessContext context);

        /// <summary>
        /// Returns the custom form associated with the specified flow and form type
        /// </summary>
        CustomForm GetCustomForm(Flow flow, FormType formType, DataAccessContext context);

        /// <summary>
        /// Returns the custom forms associated with the specified package
        /// </summary>
        List<CustomForm> GetCustomForms(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Returns the custom forms from the base packages
        /// </summary>
        List<CustomForm> GetParentsCustomForms(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Returns the custom forms in the specified packages with the specified name, including forms accessible only to the system user (WebUI)
        /// </summary>
        List<CustomForm> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
    }
}
