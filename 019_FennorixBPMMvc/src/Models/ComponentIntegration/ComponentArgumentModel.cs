using System;
using System.Data;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// An argument of a component method: the template data it is mapped to (Parameter), or its
    /// members' mappings (DynamicDataType).
    /// </summary>
    [Serializable]
    public class ComponentArgumentModel
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public ParameterDirection? ArgumentDirection { get; set; }

        public bool IsReturn { get; set; }

        public IntegrationParameter Parameter { get; set; }

        public ObjectTree DynamicDataType { get; set; }
    }
}
