/*
 * Describes a template parameter item: its owner container, id, name, description, type, stored
 * value as XML text, type-specific properties and a read-only flag. The class is marked
 * Serializable, ItemType is fixed to Parameter, and ParameterType goes to JSON as the enum name.
 * The hash code comes from Id alone.
 */
using Qframework.Web.Mvc.Models;
using Fennorix.Common;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    [Serializable]
    public partial class TemplateParameterModel : ITemplateItemModel
    {
        #region Fields

        private Guid containerId;
        private Guid id;
        private string name;
        private string description;
        private TemplateParameterType parameterType;
        private string valueXml;
        /// <summary>
        /// Type-specific settings for the parameter. The declared type is a base model, so the
        /// stored object can be any subtype of it.
        /// </summary>
        private TemplateParameterPropertiesBaseModel templateParameterProperties;
        private bool isReadOnly;

        #endregion Fields
        #region Properties

        public Guid ContainerId
        {
            get
            {
                return containerId;
            }
            set
            {
                containerId = value;
            }
        }

        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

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

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TemplateParameterType ParameterType
        {
            get
            {
                return parameterType;
            }

            set
            {
                parameterType = value;
            }
        }

        /// <summary>
        /// AllowHtml lets the posted XML value through MVC request validation even if it contains
        /// markup.
        /// </summary>
        [AllowHtml]
        public string ValueXml
        {
            get
            {
                return valueXml;
            }

            set
            {
                valueXml = value;
            }
        }

        public TemplateParameterPropertiesBaseModel TemplateParameterProperties
        {
            get
            {
                return templateParameterProperties;
            }

            set
            {
                templateParameterProperties = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }

            set
            {
                isReadOnly = value;
            }
        }

        /// <summary>
        /// Computed and always Parameter; there is no setter.
        /// </summary>
        public TemplateItemType ItemType
        {
            get { return TemplateItemType.Parameter; }
        }

        #endregion Properties

        /// <summary>
        /// Only Id feeds the hash. Two instances with the same Id but different names hash alike.
        /// Changing Id on an object already used as a dictionary key or placed in a hash set means
        /// it can no longer be found there.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
