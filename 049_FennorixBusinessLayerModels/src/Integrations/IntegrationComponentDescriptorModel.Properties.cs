using System;

namespace Fennorix.BusinessLayer.Models
{
    /// <summary>
    /// The descriptor under the names the designer's pickers read.
    /// </summary>
    public partial class IntegrationComponentDescriptorModel
    {
        public Guid Id
        {
            get { return IntegrationComponentId; }
            set { IntegrationComponentId = value; }
        }

        public string FriendlyName
        {
            get { return DisplayName; }
            set { DisplayName = value; }
        }

        /// <summary>
        /// The catalog names no component type: a class with a design type lists the methods
        /// operations call, one without is an article.
        /// </summary>
        public IntegrationComponentProperties Properties => new IntegrationComponentProperties
        {
            ComponentType = string.IsNullOrEmpty(DesignTypeName) ? IntegrationComponentType.Article : IntegrationComponentType.Operation
        };
    }
}
