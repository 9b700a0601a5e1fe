using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.BuiltInContent;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The built-in connection parameter types of the component integrations' editor, which the
    /// Backend API gives by operation name.
    /// </summary>
    public partial class BuiltInIntegrationActions
    {
        public Task<List<SimpleConnectionParameterTypeModel>> GetConnectionParameterTypes(Guid groupId) => SessionManager.Connector.GetAsync<List<SimpleConnectionParameterTypeModel>>("GetConnectionParameterTypes", new { groupId });

        public Task<ConnectionParameterFormModel> GetConnectionParameterForm(Guid parameterTypeId) => SessionManager.Connector.GetAsync<ConnectionParameterFormModel>("GetConnectionParameterForm", new { parameterTypeId });

        /// <summary>
        /// The stepper of a connection parameter: the types of its group and the form of its type.
        /// </summary>
        public async Task<ConnectionParameterStepperModel> GetConnectionParameterDetailsForStepper(ConnectionParameterPropertiesModel properties)
        {
            var stepper = new ConnectionParameterStepperModel { Properties = properties, Types = await GetConnectionParameterTypes(properties.GroupId) };
            if (properties.ConnectionParameterTypeId != Guid.Empty)
            {
                stepper.Form = await GetConnectionParameterForm(properties.ConnectionParameterTypeId);
                stepper.Form.Values = properties.Values;
            }
            return stepper;
        }
    }
}
