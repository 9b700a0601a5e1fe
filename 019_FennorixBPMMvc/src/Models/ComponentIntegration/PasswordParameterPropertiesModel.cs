using System;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A template parameter whose value is a password.
    /// </summary>
    [Serializable]
    public class PasswordParameterPropertiesModel : TemplateParameterPropertiesBaseModel
    {
        public string Password { get; set; }
    }
}
