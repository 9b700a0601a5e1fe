using System;

namespace Fennorix.BusinessLayer.Models
{
    /// <summary>
    /// An integration component class templates can use: its design view and the type the Backend
    /// API creates to list its methods and generate their code.
    /// </summary>
    [Serializable]
    public partial class IntegrationComponentDescriptorModel
    {
        public Guid IntegrationComponentId { get; set; }

        public string DisplayName { get; set; }

        public string DesignViewName { get; set; }

        public string AssemblyName { get; set; }

        public string DesignTypeName { get; set; }
    }
}
