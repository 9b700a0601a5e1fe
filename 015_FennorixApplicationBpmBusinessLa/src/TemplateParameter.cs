using System;
using Fennorix.Common;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    [Serializable]
    public class TemplateParameter : ProjectItem
    {
        public TemplateParameterType ParameterType { get; set; }

        public string Value { get; set; }
    }
}
