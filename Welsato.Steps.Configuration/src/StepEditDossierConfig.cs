using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// Configuration of the step that writes flow data into the flow's dossier.
    /// </summary>
    [Serializable]
    public class StepEditDossierConfig : StepConfigBase
    {
        public List<ProcedureTemplateDataMapping> DataMappings { get; set; } = new List<ProcedureTemplateDataMapping>();
    }
}
