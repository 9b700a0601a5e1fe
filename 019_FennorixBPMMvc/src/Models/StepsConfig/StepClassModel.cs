using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// A step class of the catalog with the configuration panel the designer shows for its steps:
    /// the <see cref="StepConfigBaseModel"/> named after the class (<c>StartEventConfigModel</c>),
    /// else the base panel.
    /// </summary>
    public class StepClassModel : TemplateStepClassResponse.TemplateClass
    {
        public StepClassModel(TemplateStepClassResponse.TemplateClass stepClass)
        {
            TemplateStepClassId = stepClass.TemplateStepClassId;
            Name = stepClass.Name;
            DesignTypeName = stepClass.DesignTypeName;
            AssemblyName = stepClass.AssemblyName;
            IsBpmn = stepClass.IsBpmn;
            IsStart = stepClass.IsStart;
            IsEnd = stepClass.IsEnd;
            IsUserInteractive = stepClass.IsUserInteractive;
            IsStageBound = stepClass.IsStageBound;
            StepConfigType = typeof(StepConfigBaseModel).Assembly.GetType(typeof(StepConfigBaseModel).Namespace + "." + Name + "ConfigModel") ?? typeof(StepConfigBaseModel);
        }

        private Type StepConfigType { get; }

        public string StepConfigTypeName => StepConfigType.FullName;

        public string StepConfigAssemblyName => StepConfigType.Assembly.GetName().Name;
    }
}
