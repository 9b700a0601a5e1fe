using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// Configuration of the step that opens a dossier of a procedure for the flow.
    /// </summary>
    [Serializable]
    public class StepStartDossierConfig : StepConfigBase
    {
        public Guid ProcedureId { get; set; }

        public Guid ProcedureSubClassId { get; set; }

        public Guid ProcedureVersionId { get; set; }

        public bool CopyDossierData { get; set; }

        public bool AssignParentDossier { get; set; }

        public Guid DossierIdDataMapping { get; set; }

        public List<ProcedureTemplateDataMapping> DataMappings { get; set; } = new List<ProcedureTemplateDataMapping>();
    }
}
