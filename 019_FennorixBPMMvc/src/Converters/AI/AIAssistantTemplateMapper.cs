using System;
using System.Linq;
using Fennorix.BPM.Mvc.Models.AIAssistant;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Converters.AI
{
    /// <summary>
    /// Turns the AI function's outline and the BPMN drawn from it into a new template.
    /// </summary>
    public class AIAssistantTemplateMapper
    {
        private readonly AIAssistantTemplate template;
        private readonly string bpmn;

        public AIAssistantTemplateMapper(AIAssistantTemplate template, string bpmn)
        {
            this.template = template;
            this.bpmn = bpmn;
        }

        /// <summary>
        /// This mutates and returns the model it is given. Every call assigns a new Id, so mapping
        /// twice gives two different templates.
        /// </summary>
        public TemplateModel MapTo(TemplateModel model)
        {
            // The Id must be set before the lists below, since each role, data item and step takes
            // model.Id as its container or template.
            model.Id = Guid.NewGuid();
            model.Name = template.Name;
            model.Description = template.Description;
            model.BpmnXml = bpmn;
            // Each role and data item gets a fresh id, and its label copies its name. Null lists
            // on the template throw.
            model.Roles = template.Roles.Select(r => new TemplateRoleModel { Id = Guid.NewGuid(), ContainerId = model.Id, Name = r.Name, Label = r.Name, Description = r.Description }).ToList();
            model.Data = template.Data.Select(d => new TemplateDataModel { Id = Guid.NewGuid(), ContainerId = model.Id, Name = d.Name, Label = d.Name, Description = d.Description }).ToList();
            model.Steps = template.Steps.Select(s => new TemplateStepModel { Id = Guid.NewGuid(), TemplateId = model.Id, Name = s.Name, Description = s.Description }).ToList();
            return model;
        }
    }
}
