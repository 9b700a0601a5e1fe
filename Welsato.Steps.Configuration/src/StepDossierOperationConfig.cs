using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// Configuration of the step that runs an operation on the flow's dossier.
    /// </summary>
    [Serializable]
    public class StepDossierOperationConfig : StepConfigBase
    {
        public DossierOperation Operation { get; set; }
    }
}
