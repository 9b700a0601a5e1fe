using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A version of a template: a draft while it is designed, its graph of steps and its form
    /// configurations.
    /// </summary>
    public class TemplateVersion : PackageBase
    {
        private List<TemplateStep> steps = new List<TemplateStep>();
        private List<TemplateStepConnection> connections = new List<TemplateStepConnection>();

        public TemplateVersion()
        {
        }

        public TemplateVersion(Guid templateId, Guid id)
        {
            Template = new Template(templateId);
            Id = id;
        }

        public TemplateVersion(Guid templateId, Guid id, string name) : this(templateId, id)
        {
            Name = name;
        }

        public override Fennorix.Common.PackageType PackageType
        {
            get { return Fennorix.Common.PackageType.Version; }
        }

        /// <summary>
        /// The template of the version, which is also its container in the tree.
        /// </summary>
        public Template Template { get; set; }

        public Guid TemplateId
        {
            get { return Template == null ? Guid.Empty : Template.Id; }
        }

        public bool IsDraft { get; set; }

        public bool IsBpmn { get; set; }

        public bool IsAIGenerated { get; set; }

        public bool AllowStartAsGuest { get; set; }

        public FormConfiguration FlowFormConfiguration { get; set; }

        /// <summary>
        /// The drawing of the graph (XML).
        /// </summary>
        public string GraphicConfiguration { get; set; }

        /// <summary>
        /// <see cref="GraphicConfiguration"/> as a document; null when the version has no drawing.
        /// </summary>
        public System.Xml.XmlDocument GraphicConfigurationXml
        {
            get { return string.IsNullOrEmpty(GraphicConfiguration) ? null : SerializationUtility.ToDocument(GraphicConfiguration); }
        }

        /// <summary>
        /// The storage the version's row names.
        /// </summary>
        public Guid StorageId { get; set; }

        /// <summary>
        /// The graph as the designer wrote it (XML).
        /// </summary>
        public string GraphXml { get; set; }

        public FormConfiguration FlowEditFormConfiguration { get; set; }

        public List<TemplateStep> Steps { get { return steps; } set { steps = value; } }

        /// <summary>
        /// The custom forms of the version made in the form designer.
        /// </summary>
        public List<CustomForm> CustomFormsFromDesigner
        {
            get { return CustomForms.FindAll(form => form.FromDesignerConfiguration != null); }
        }

        public bool HasCustomFormFromDesigner
        {
            get { return CustomFormsFromDesigner.Count > 0; }
        }

        /// <summary>
        /// The connections of the graph, each from a step's connector to another step.
        /// </summary>
        public List<TemplateStepConnection> Connections { get { return connections; } set { connections = value; } }

        public TemplateStep FindStep(Guid templateStepId)
        {
            return steps.Find(s => s.Id == templateStepId);
        }

        /// <summary>
        /// A copy of the version with its items and steps under new ids, in the same template.
        /// </summary>
        public TemplateVersion Copy(GuidCopyManager copyManager)
        {
            var copy = new TemplateVersion
            {
                Template = Template,
                IsDraft = IsDraft,
                IsBpmn = IsBpmn,
                IsAIGenerated = IsAIGenerated,
                AllowStartAsGuest = AllowStartAsGuest,
                FlowFormConfiguration = FlowFormConfiguration,
                FlowEditFormConfiguration = FlowEditFormConfiguration,
                GraphicConfiguration = GraphicConfiguration,
                GraphXml = GraphXml,
            };
            copy.Id = copyManager.GetCopiedId(Id, copy);
            CopyItemsTo(copy, copyManager);
            copy.Steps = steps.ConvertAll(s => s.Copy(copyManager));
            copy.Connections = connections.ConvertAll(c => c.Copy(copyManager));
            return copy;
        }
    }
}
