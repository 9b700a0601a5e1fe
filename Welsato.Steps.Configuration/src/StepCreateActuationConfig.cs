using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// Configuration of the step that creates an actuation on the flow's dossier.
    /// </summary>
    [Serializable]
    public class StepCreateActuationConfig : StepConfigBase
    {
        public Guid ActuationTemplateId { get; set; }

        public Guid ActuationTemplateVersionId { get; set; }

        public string Attachments { get; set; }

        public List<ProcedureTemplateDataMapping> DataMappings { get; set; } = new List<ProcedureTemplateDataMapping>();

        /// <summary>
        /// The attachment names of a list written as text, as the mail steps read theirs.
        /// </summary>
        public static string[] ParseItemsFromText(string text)
        {
            return StepMailConfig.ParseItemsFromText(text);
        }
    }
}
