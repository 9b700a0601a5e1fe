using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.Steps.Design.Interfaces;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;
using Fennorix.Windows.Controls.GraphDesign.UI;

namespace Fennorix.Steps.Design
{
    /// <summary>
    /// Turns a template version's steps and connections into the designer's shapes and back. Step classes are known
    /// by their step key (FennorixStepAttribute): those of this assembly, and those the designer loads.
    /// </summary>
    public static class StepsManager
    {
        /// <summary>
        /// Keyed by step key; a type registered later with the same key replaces the earlier one.
        /// </summary>
        private static readonly Dictionary<Guid, Type> StepTypes = new Dictionary<Guid, Type>();

        static StepsManager()
        {
            // Registers every concrete step class of this assembly before first use.
            foreach (Type type in typeof(StepDesignBase).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(StepDesignBase).IsAssignableFrom(t)))
            {
                AddStepType(type);
            }
        }

        public static void AddStepType(Type stepType)
        {
            Guid key = GetStepKey(stepType);
            // Classes without a key are not registered, so their steps cannot be rebuilt from
            // messages.
            if (key != Guid.Empty) StepTypes[key] = stepType;
        }

        /// <summary>The step key of a step class, or Guid.Empty when it has none.</summary>
        public static Guid GetStepKey(Type stepType)
        {
            var attribute = (FennorixStepAttribute)Attribute.GetCustomAttribute(stepType, typeof(FennorixStepAttribute));
            // StepKey must be Guid text; a malformed one throws here, and for this assembly's
            // classes makes the static constructor fail.
            return attribute == null ? Guid.Empty : new Guid(attribute.StepKey);
        }

        public static Type GetStepType(Guid stepKey)
        {
            // Null for an unknown key; GetShapeList skips such steps.
            StepTypes.TryGetValue(stepKey, out Type type);
            return type;
        }

        /// <summary>The responses of an evaluable step as XML (key and text of each); empty for other steps.</summary>
        public static XmlDocument GetResponsesXml(StepDesignBase step)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Responses");
            doc.AppendChild(root);
            if (step is IEvaluableStep evaluable && evaluable.Responses != null)
            {
                foreach (KeyValuePair<string, string> response in evaluable.Responses)
                {
                    XmlElement element = doc.CreateElement("Response");
                    element.SetAttribute("Key", response.Key);
                    element.SetAttribute("Value", response.Value);
                    root.AppendChild(element);
                }
            }

            return doc;
        }

        /// <summary>Writes the shapes, those inside containers too, and their connections into the version.</summary>
        public static void ShapeListToStepMessage(TemplateVersionRequestResponse version, ShapeCollection shapes)
        {
            // Both lists are rebuilt from scratch, so shapes removed in the designer leave the
            // version too.
            version.Steps.Clear();
            version.Connections.Clear();
            var all = new ShapeCollection();
            // Containers are flattened first, so inner steps and their connections are written as
            // well.
            AddRecursive(shapes, all);
            foreach (StepDesignBase step in all.OfType<StepDesignBase>())
            {
                version.Steps.Add(step.ToStepMessage(GetStepKey(step.GetType())));
            }

            foreach (Connection connection in all.GetConnections())
            {
                // A connection with an end outside the shapes is dropped, so no connection names a
                // step the version lacks.
                if (!all.Contains(connection.From.BelongsTo) || !all.Contains(connection.To.BelongsTo)) continue;
                version.Connections.Add(new TemplateStepConnectionMessage
                {
                    Id = connection.Id,
                    Name = connection.Text,
                    FromTemplateStepId = connection.From.BelongsTo.Id,
                    FromTemplateStepConnectorId = connection.From.Name,
                    ToTemplateStepId = connection.To.BelongsTo.Id,
                    ToTemplateStepConnectorId = connection.To.Name,
                    IsDefault = connection.From.IsDefault,
                    IsError = connection.From.IsError,
                    IsTimeOut = connection.From.IsTimeOut,
                    IsAssociation = connection.IsAssociation,
                    GraphicConfigurationXml = connection.GraphicConfiguration
                });
            }
        }

        private static void AddRecursive(IEnumerable<Shape> shapes, ShapeCollection all)
        {
            foreach (Shape shape in shapes)
            {
                all.Add(shape);
                if (shape is IShapeContainer container && container.InnerShapes != null) AddRecursive(container.InnerShapes, all);
            }
        }

        public static ShapeCollection GetShapeList(TemplateVersionRequestResponse version, GraphControl graphControl)
        {
            return GetShapeList(version, graphControl, null, true, false);
        }

        /// <summary>
        /// Builds the shapes of a version: the top-level ones, with each inner step put into its container and each
        /// connection joined. A worklet step is initialized with its worklet when worklets are given and
        /// loadShapes is set; with resetIds every shape gets a new id.
        /// </summary>
        public static ShapeCollection GetShapeList(TemplateVersionRequestResponse version, GraphControl graphControl, Dictionary<Guid, WorkletMessage> worklets, bool loadShapes, bool resetIds)
        {
            // First pass creates every known step, so parents and connection ends are found
            // whatever their order in the message.
            var byId = new Dictionary<Guid, StepDesignBase>();
            foreach (TemplateStepMessage message in version.Steps)
            {
                Type type = GetStepType(message.TemplateStepClassId);
                // Steps of an unregistered class are dropped, and with them their connections.
                if (type == null) continue;
                var step = (StepDesignBase)Activator.CreateInstance(type);
                step.Site = graphControl;
                step.FillFromStepMessage(message);
                // Only a worklet id found among the given worklets; Initialize then receives that
                // worklet message's Id.
                if (loadShapes && worklets != null && step is StepWorklet worklet && worklets.TryGetValue(worklet.WorkletId, out WorkletMessage workletMessage))
                {
                    worklet.Initialize(workletMessage.Id);
                }

                byId[message.Id] = step;
            }

            var result = new ShapeCollection();
            // Second pass keeps message order; a step whose parent is missing or not a container
            // stays at the top level.
            foreach (TemplateStepMessage message in version.Steps)
            {
                if (!byId.TryGetValue(message.Id, out StepDesignBase step)) continue;
                // A null or empty parent id both mean top level.
                if (message.ParentTemplateStepId.HasValue && message.ParentTemplateStepId != Guid.Empty &&
                    byId.TryGetValue(message.ParentTemplateStepId.Value, out StepDesignBase parent) && parent is IShapeContainer container)
                {
                    step.ParentShape = container;
                    container.InnerShapes.Add(step);
                }
                else
                {
                    result.Add(step);
                }
            }

            foreach (TemplateStepConnectionMessage message in version.Connections)
            {
                if (!byId.TryGetValue(message.FromTemplateStepId, out StepDesignBase from) || !byId.TryGetValue(message.ToTemplateStepId, out StepDesignBase to)) continue;
                Connector fromConnector = from.Connectors[message.FromTemplateStepConnectorId];
                Connector toConnector = to.Connectors[message.ToTemplateStepConnectorId];
                // Connections whose connector names no longer exist on the step are skipped.
                if (fromConnector == null || toConnector == null) continue;
                Connection connection = fromConnector.ConnectTo(toConnector);
                connection.Id = message.Id;
                connection.GraphicConfiguration = message.GraphicConfigurationXml;
                // The message's name only fills an empty text, so a text set by ConnectTo is kept.
                if (string.IsNullOrEmpty(connection.Text)) connection.Text = message.Name;
            }

            // Ids change after the connections are joined, so the lookups above used the messages'
            // ids; connection ids are not reset.
            if (resetIds)
            {
                foreach (StepDesignBase step in byId.Values) step.Id = Guid.NewGuid();
            }

            return result;
        }
    }
}
