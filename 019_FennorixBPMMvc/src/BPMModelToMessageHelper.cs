using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// Turns the designer's models into the back end's request messages.
    /// </summary>
    public static class BPMModelToMessageHelper
    {
        /// <summary>
        /// Appends to request.Steps without clearing it, so Steps must already exist and filling
        /// the same request twice sends every step twice.
        /// </summary>
        public static void FillUpdateGraphRequest(UpdateGraphRequest request, string graphXml, List<TemplateStepModel> steps)
        {
            request.GraphXml = graphXml;
            foreach (var step in steps)
            {
                request.Steps.Add(new TemplateStepMessage
                {
                    Id = step.Id,
                    Name = step.Name,
                    Description = step.Description,
                    TemplateStepClassId = step.TemplateStepClassId,
                    ParentTemplateStepId = step.ParentStepId == Guid.Empty ? (Guid?)null : step.ParentStepId,
                    ConfigurationXml = step.ConfigurationXml,
                    ResponsesXml = step.ResponsesXml,
                    SendsNotifications = step.SendsNotifications
                });
            }
        }
    }
}
