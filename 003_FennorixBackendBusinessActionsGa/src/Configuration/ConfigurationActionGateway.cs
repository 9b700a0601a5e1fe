using Fennorix.BackEnd.BusinessActions.Configuration;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Configuration
{
    /// <summary>
    /// Configuration action gateway
    /// </summary>
    public class ConfigurationActionGateway : BaseGateway
    {
        /// <summary>
        ///  Class that contains methods to get configuration info
        /// </summary>
        private ConfigurationAction ConfigurationAction
        {
            // A new ConfigurationAction is created on each access with the current ActionId.
            get { return new ConfigurationAction(ActionId); }
        }

        /// <summary>
        /// Returns a system parameter
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public string GetSystemParameter(GenericItemRequest<string> req)
        {
           
            // The parameter key travels in the string item of the request.
            return ConfigurationAction.GetSystemParameter(req);
        }

        /// <summary>
        /// Returns the Extended Properties string
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public string GetCustomParameter(GenericItemRequest<string> req)
        {
            // Uses the same request shape as GetSystemParameter, but reads the custom,
            // extended-properties parameter.
            return ConfigurationAction.GetCustomParameter(req);
        }
    }
}
