using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// The steps of a built-in connection parameter's editor: its type, its form and the
    /// connection's information.
    /// </summary>
    public class ConnectionParameterStepperModel
    {
        public ConnectionParameterPropertiesModel Properties { get; set; } = new ConnectionParameterPropertiesModel();
        public List<SimpleConnectionParameterTypeModel> Types { get; set; } = new List<SimpleConnectionParameterTypeModel>();
        public ConnectionParameterFormModel Form { get; set; } = new ConnectionParameterFormModel();

        /// <summary>
        /// There are always three steps, in this order: type, form and information.
        /// </summary>
        public StepperPropertyModel GetStepper()
        {
            var stepper = new StepperPropertyModel { Name = "ConnectionParameterStepper", Scope = ItemScope.Create };
            var typeStep = new SimpleFormModel();
            // The option values and the preselected value are both ToString() forms. They must
            // match for the current type to be picked.
            typeStep.Properties.Add(PropertiesHelper.CreateComboBoxProperty("ConnectionParameterTypeId", Resources.TypeOfConnection, "ConnectionParameters",
                Types.Select(t => new SelectListItem { Value = t.Id.ToString(), Text = t.Name }).ToList(), 0, ItemScope.Required, false, Properties.ConnectionParameterTypeId.ToString()));
            var formStep = new SimpleFormModel();
            // The form step holds exactly the fields of Form, so it is empty when Form has none.
            formStep.Properties.AddRange(Form.GetProperties());
            var informationStep = new SimpleFormModel();
            // This is a view-only label carrying the documentation link of the form.
            informationStep.Properties.Add(PropertiesHelper.CreateLabelProperty("ConnectionInformation", Resources.ConnectionInformation, "ConnectionParameters", 0, ItemScope.View, Form.DocumentationLink));
            stepper.Steps.AddRange(new[] { typeStep, formStep, informationStep });
            return stepper;
        }
    }
}
