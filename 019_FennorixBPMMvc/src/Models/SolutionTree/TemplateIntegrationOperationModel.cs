/*
 * Holds one part of a partial class describing an integration operation: its description, name,
 * script source text and the scripting language that text is in. Every member is a plain get/set
 * pair with no checks. Only OperationCode is marked AllowHtml.
 */
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.Common;
using Qframework.Common;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using System.Xml.Serialization;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class TemplateIntegrationOperationModel
    {
        private string description;
        private string operationCode;
        private ScriptingLanguage operationLanguage;
        private string operationName;

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// AllowHtml lets MVC accept posted script text containing angle brackets or markup without
        /// raising a request validation error.
        /// </summary>
        [AllowHtml]
        public string OperationCode
        {
            get
            {
                return operationCode;
            }
            set
            {
                operationCode = value;
            }
        }

        public ScriptingLanguage OperationLanguage
        {
            get
            {
                return operationLanguage;
            }
            set
            {
                operationLanguage = value;
            }
        }

        public string OperationName
        {
            get
            {
                return operationName;
            }

            set
            {
                operationName = value;
            }
        }
    }
}
