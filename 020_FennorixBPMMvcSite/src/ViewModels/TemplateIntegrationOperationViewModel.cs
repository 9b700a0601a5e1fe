/*
 * Carries an integration operation's name, description, code and scripting language, plus the
 * integration component descriptors offered with it. Each property simply reads and writes its own
 * backing field, and the class is partial so it can be extended elsewhere.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Fennorix.Common;
using Qframework.Common;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public partial class TemplateIntegrationOperationViewModel
    {
        #region Members
        private string _operationName;
        private string _description;
        private string _operationCode;
        private ScriptingLanguage _operationLanguage;

        private List<IntegrationComponentDescriptorViewModel> _integrationComponentList;
        #endregion

        #region Properites

        public string OperationName
        {
            get { return _operationName; }
            set { _operationName = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }


        /// <summary>
        /// AllowHtml lets MVC model binding accept markup-like text in the code without request
        /// validation rejecting it.
        /// </summary>
        [AllowHtml]
        public string OperationCode
        {
            get { return _operationCode; }
            set { _operationCode = value; }
        }

        /// <summary>
        /// Serialized to JSON as the enum member name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ScriptingLanguage OperationLanguage
        {
            get { return _operationLanguage; }
            set { _operationLanguage = value; }
        }

        public List<IntegrationComponentDescriptorViewModel> IntegrationComponentList
        {
            get { return _integrationComponentList; }
            set { _integrationComponentList = value; }
        }
        #endregion
    }
}
