/*
 * Carries the data gathered for one BPMN flow element: its BPMN identity and types, its links to
 * other elements and to a category, and the export message, design step and XML namespace it
 * corresponds to.
 */
using Fennorix.Export.Messages.Templates;
using Fennorix.Steps.Design;
using System.Xml.Linq;

namespace Fennorix.Bpmn.Utils
{
    internal class FlowElement
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ElementType { get; set; }
        public string ElementSubType { get; set; }
        public string DefaultConnectionId { get; set; }
        public string AttachedTo { get; set; }
        public TemplateStepMessage ExportMessage { get; set; }
        public StepDesignBase Step { get; set; }
        public string CategoryId { get; set; }
        public XNamespace ElementNS { get; set; }
    }
}
