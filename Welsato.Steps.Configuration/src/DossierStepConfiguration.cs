using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// Configuration of the step that sends a dossier along a path of organization nodes.
    /// </summary>
    [Serializable]
    public class DossierStepConfiguration : StepConfigBase
    {
        public bool ClosesDossier { get; set; }

        public bool IsFixed { get; set; }

        public bool EnableEndingMessage { get; set; }

        public string EndingMessage { get; set; }

        public List<DossierPathConfiguration> Path { get; set; } = new List<DossierPathConfiguration>();
    }
}
