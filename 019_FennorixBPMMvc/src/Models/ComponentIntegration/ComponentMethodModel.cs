using System;
using System.Collections.Generic;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A method of an integration component class and its arguments, each mapped to a template's
    /// data by the designer.
    /// </summary>
    [Serializable]
    public class ComponentMethodModel
    {
        public string Name { get; set; }

        public List<ComponentArgumentModel> Arguments { get; set; } = new List<ComponentArgumentModel>();
    }
}
