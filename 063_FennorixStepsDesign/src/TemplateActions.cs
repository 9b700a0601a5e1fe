using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Steps.Design
{
    /// <summary>
    /// The template operations the step shapes call (a call activity reads the process it calls). The program hands
    /// in how a template's version is read; without one, no version is found.
    /// </summary>
    public class TemplateActions
    {
        public static TemplateActions Instance { get; } = new TemplateActions();

        /// <summary>Reads the version of a template that a call runs.</summary>
        public Func<Guid, TemplateVersionRequestResponse> TemplateVersionReader { get; set; }

        public TemplateVersionRequestResponse GetTemplateVersion(Guid templateId)
        {
            return TemplateVersionReader?.Invoke(templateId);
        }
    }
}
