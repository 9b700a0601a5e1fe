/*
 * Exercises the WinForms process designer in memory. Each test gets a fresh Designer wired to a
 * toolbox, property grid, stamper and error list, switched to BPMN and loaded with the BPMN step
 * classes. Shapes are placed through the GraphControl the designer holds as its first child
 * control, by step key, and joined connector to connector. The tests check graph validation, BPMN
 * export and reimport, undo and redo, save and reload, copy and paste, and gateway configuration.
 * A few skip the canvas and call step classes or XML helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using Fennorix.Bpmn.Design.Activities;
using Fennorix.Bpmn.Design.Events;
using Fennorix.Bpmn.Design.Gateways;
using Fennorix.Bpmn.Utils;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Fennorix.Steps.Design;
using Fennorix.Windows.Controls;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.UI;
using Qframework.Common.Exceptions;
using Xunit;
using ExportStep = Fennorix.Export.Messages.Templates.TemplateStepMessage;
using ExportConnection = Fennorix.Export.Messages.Templates.TemplateStepConnectionMessage;
using StepsResources = Fennorix.Steps.Design.Properties.Resources;

namespace Fennorix.Designer.Tests
{
    /// <summary>
    /// The process designer as the program sets it up: the BPMN step classes loaded, shapes placed through the
    /// canvas and joined by their connectors. Creates WinForms controls, so it needs a display (Xvfb).
    /// </summary>
    public class DesignerTests : IDisposable
    {
        private readonly Fennorix.Windows.Controls.Designer _designer = new Fennorix.Windows.Controls.Designer();
        private readonly ErrorList _errorList = new ErrorList();
        private readonly GraphControl _graph;

        public DesignerTests()
        {
            // Set up in this order: initialize the parts, switch to BPMN, load the step classes,
            // fill the toolbox; the canvas is then read as the designer's first child control.
            _designer.Initialize(new Toolbox(), new PropertyGridControl(), new Stamper(), _errorList);
            _designer.IsBpmn = true;
            _designer.LoadStepsClasses(StepClasses(true));
            _designer.LoadStepsInToolbox();
            _graph = (GraphControl)_designer.Controls[0];
        }

        public void Dispose()
        {
            _designer.Dispose();
            _errorList.Dispose();
        }

        /// <summary>The step classes the host lists: the BPMN shapes of the designer's assembly.</summary>
        private static List<TemplateStepClassResponse.TemplateClass> StepClasses(bool isBpmn)
        {
            // Keeps only types in the Fennorix.Bpmn.Design namespaces that carry a step key, and
            // gives for each the key, full type name and assembly name records the designer loads
            // and the BPMN export is handed.
            return typeof(UserTask).Assembly.GetTypes()
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("Fennorix.Bpmn.Design") && StepsManager.GetStepKey(t) != Guid.Empty)
                .Select(t => new TemplateStepClassResponse.TemplateClass
                {
                    TemplateStepClassId = StepsManager.GetStepKey(t),
                    DesignTypeName = t.FullName,
                    AssemblyName = t.Assembly.GetName().Name
                }).ToList();
        }

        private Shape Add<T>(float x, float y)
        {
            // The canvas builds the shape from the step key's string; IsType checks the key maps
            // back to exactly type T.
            Shape shape = _graph.AddShapeAndHistory(StepsManager.GetStepKey(typeof(T)).ToString(), new PointF(x, y));
            Assert.IsType<T>(shape);
            return shape;
        }

        private void Connect(Shape from, ConnectorLocation fromLocation, Shape to, ConnectorLocation toLocation)
        {
            // Each end is picked by its location on the shape, and a null result from Connect
            // fails the test.
            Assert.NotNull(_graph.Connect(from.Connectors.GetConnector(fromLocation), to.Connectors.GetConnector(toLocation)));
        }

        /// <summary>Start, user task and exclusive gateway, joined in a row; the gateway loops back to the task.</summary>
        private (Shape start, Shape task, Shape gateway) AddProcessWithoutEnd()
        {
            Shape start = Add<StartEvent>(20, 100);
            Shape task = Add<UserTask>(120, 90);
            Shape gateway = Add<ExclusiveGateway>(340, 100);
            Connect(start, ConnectorLocation.Right, task, ConnectorLocation.Left);
            Connect(task, ConnectorLocation.Right, gateway, ConnectorLocation.Left);
            // Bottom to bottom makes the loop, so the task ends with two incoming connections,
            // which the reload test counts.
            Connect(gateway, ConnectorLocation.Bottom, task, ConnectorLocation.Bottom);
            return (start, task, gateway);
        }

        /// <summary>
        /// With no end, a graph-wide error (Source null) carries the step-graph message. Once an
        /// end is joined that error is gone, but the user task still has errors, so the second
        /// ValidateGraph result is not asserted.
        /// </summary>
        [Fact]
        public void ValidateGraph_ReportsTheMissingEnd_UntilAnEndIsConnected()
        {
            var (_, _, gateway) = AddProcessWithoutEnd();

            Assert.False(_designer.ValidateGraph());
            Assert.Contains(_designer.ValidationErrors, r => r.Source == null && r.GetErrors().Contains(StepsResources.StepGraphValidationMessage));

            Shape end = Add<EndEvent>(460, 100);
            Connect(gateway, ConnectorLocation.Right, end, ConnectorLocation.Left);
            _designer.ValidateGraph();
            Assert.DoesNotContain(_designer.ValidationErrors, r => r.Source == null);
            // The user task has no addressee and no subject yet.
            Assert.Contains(_designer.ValidationErrors, r => r.Source is UserTask);
            Assert.DoesNotContain(_designer.ValidationErrors, r => r.Source is StartEvent || r.Source is EndEvent);
        }

        [Fact]
        public void ValidateGraph_ReportsASecondStart_InsteadOfAMissingEnd()
        {
            AddProcessWithoutEnd();
            // A second start, placed lower and joined to nothing.
            Add<StartEvent>(20, 300);

            Assert.False(_designer.ValidateGraph());
            Assert.Contains(_designer.ValidationErrors, r => r.Source == null && r.GetErrors().Contains(StepsResources.OnlyOneStartStepIsRequired));
            // Only one of the two graph-wide messages is reported: with two starts the missing end
            // is not reported.
            Assert.DoesNotContain(_designer.ValidationErrors, r => r.Source == null && r.GetErrors().Contains(StepsResources.StepGraphValidationMessage));
        }

        [Fact]
        public void BpmnExport_ImportsBackToTheSameShapesAndConnections()
        {
            var (_, _, gateway) = AddProcessWithoutEnd();
            // The end is joined so the export gets a complete process.
            Connect(gateway, ConnectorLocation.Right, Add<EndEvent>(460, 100), ConnectorLocation.Left);
            TemplateVersionRequestResponse version = _designer.GraphToTemplate(true);

            // A round trip through text: the XML is written out and parsed again, so the import
            // sees only what serialization keeps.
            XDocument bpmn = BpmnXmlHelper.TemplateVersionToBpmnXml(ToPackage(version), StepClasses);
            PackageMessage imported = BpmnXmlHelper.BpmnXmlToTemplate(XDocument.Parse(bpmn.ToString()));

            // The import wraps the process in one template sub-package; steps and connections are
            // compared as sorted id pairs, so their order in the XML does not matter.
            PackageMessage template = Assert.Single(imported.SubPackages);
            Assert.Equal(PackageType.Template, template.PackageType);
            Assert.Equal(version.Steps.Select(s => (s.Id, s.TemplateStepClassId)).OrderBy(s => s.Id),
                         template.Graph.Steps.Select(s => (s.Id, s.TemplateStepClassId)).OrderBy(s => s.Id));
            Assert.Equal(version.Connections.Select(c => (c.FromTemplateStepId, c.ToTemplateStepId)).OrderBy(c => c.FromTemplateStepId).ThenBy(c => c.ToTemplateStepId),
                         template.Graph.Connections.Select(c => (c.FromTemplateStepId, c.ToTemplateStepId)).OrderBy(c => c.FromTemplateStepId).ThenBy(c => c.ToTemplateStepId));
        }

        /// <summary>
        /// Passes when both joins succeed: a notification task takes a start's connection in and
        /// leads on to an end.
        /// </summary>
        [Fact]
        public void NotificationTask_TakesAnIncomingConnection()
        {
            Shape notice = Add<UserNotificationTask>(120, 90);
            Connect(Add<StartEvent>(20, 100), ConnectorLocation.Right, notice, ConnectorLocation.Left);
            Connect(notice, ConnectorLocation.Right, Add<EndEvent>(340, 100), ConnectorLocation.Left);
        }

        [Fact]
        public void FileAndForkSteps_LinkedInAndOut_AreValid()
        {
            // Each step is wired directly through its connectors to new StepFile steps on both
            // sides, bypassing the canvas, then validated alone.
            foreach (StepDesignBase step in new StepDesignBase[] { new StepFile(), new StepFork() })
            {
                new StepFile().Connectors.GetConnector(ConnectorLocation.Right).ConnectTo(step.Connectors.GetConnector(ConnectorLocation.Left));
                step.Connectors.GetConnector(ConnectorLocation.Right).ConnectTo(new StepFile().Connectors.GetConnector(ConnectorLocation.Left));

                Assert.True(step.ValidateNode().IsValid);
            }
        }

        [Fact]
        public void FennorixBpmn_OpeningTagWithoutAttributes_StaysWellFormed()
        {
            // The formulaTask opening tag has no attributes; the conversion turns it into a
            // standard task element with the Fennorix type in a fennorixType attribute, and the
            // result must parse as XML.
            var graph = new System.Xml.XmlDocument();
            graph.LoadXml("<definitions xmlns:qflowbpmn=\"urn:qflowbpmn\"><qflowbpmn:formulaTask><name>F</name></qflowbpmn:formulaTask></definitions>");
            XDocument converted = XDocument.Parse(GraphXmlHelper.FennorixBPMNToStandardBPMN(graph));
            Assert.Equal("formulaTask", converted.Root.Element("task").Attribute("fennorixType").Value);
        }

        [Fact]
        public void BpmnImport_WithoutAProcess_IsRefused()
        {
            // A definitions root in the BPMN model namespace with no process inside; importing it
            // throws FunctionalException.
            XNamespace model = "http://www.omg.org/spec/BPMN/20100524/MODEL";
            Assert.Throws<FunctionalException>(() => BpmnXmlHelper.BpmnXmlToTemplate(new XDocument(new XElement(model + "definitions"))));
        }

        [Fact]
        public void Undo_TakesAMoveBack_AndRedoMakesItAgain()
        {
            Shape task = Add<UserTask>(40, 40);
            // Worked: (40, 40) moved by (100, 60) lands on (140, 100); Undo brings back (40, 40)
            // and Redo (140, 100) again.
            _graph.MoveShapes(new[] { task }, new SizeF(100, 60));
            Assert.Equal(new PointF(140, 100), task.Location);

            _designer.Undo();
            Assert.Equal(new PointF(40, 40), task.Location);
            _designer.Redo();
            Assert.Equal(new PointF(140, 100), task.Location);
        }

        [Fact]
        public void SavedGraph_LoadsBackWithItsShapesAndConnections()
        {
            var (start, task, gateway) = AddProcessWithoutEnd();
            // The saved version is loaded back into the same designer, which then holds new step
            // objects with the saved ids.
            TemplateVersionRequestResponse version = _designer.GraphToTemplate(false);

            _designer.TemplateToGraph(version);

            StepDesignBase[] steps = _designer.GetSteps();
            Assert.Equal(new[] { start.Id, task.Id, gateway.Id }.OrderBy(id => id), steps.Select(s => s.Id).OrderBy(id => id));
            StepDesignBase loadedTask = _designer.GetStep(task.Id);
            // NotSame shows the load built new objects; the two inputs are the start's connection
            // and the gateway's loop, and the location survives the trip.
            Assert.NotSame(task, loadedTask);
            Assert.Equal(2, loadedTask.GetInputConnections().Count);
            Assert.Equal(task.Location, loadedTask.Location);
        }

        [Fact]
        public void CopyPaste_GivesTheCopiesNewIds_AndKeepsTheirConnection()
        {
            Shape start = Add<StartEvent>(20, 100);
            Shape task = Add<UserTask>(120, 90);
            Connect(start, ConnectorLocation.Right, task, ConnectorLocation.Left);
            // Select all and copy take both shapes and their connection; Paste adds copies, so
            // four steps follow.
            _designer.SelectAll();
            _designer.Copy();

            _designer.Paste();

            StepDesignBase[] steps = _designer.GetSteps();
            Assert.Equal(4, steps.Length);
            StepDesignBase copy = steps.Single(s => s is UserTask && s.Id != task.Id);
            // The pasted copy sits 20 to the right of the original task.
            Assert.Equal(task.X + 20, copy.X);
            Connection connection = Assert.Single(copy.GetInputConnections());
            // The copy's input comes from the copied start, not the original, so the pasted
            // connection points at the new ids.
            Assert.NotEqual(start.Id, connection.From.BelongsTo.Id);
            Assert.Contains(connection.From.BelongsTo, steps);
        }

        [Fact]
        public void InclusiveGateway_SavedAsDiverging_KeepsItsDefaultConnector()
        {
            // One connection in and two out make the gateway diverging; its bottom connector is
            // marked default before SaveConfiguration writes Configuration.
            Shape gateway = Add<InclusiveGateway>(120, 100);
            Connect(Add<StartEvent>(20, 100), ConnectorLocation.Right, gateway, ConnectorLocation.Left);
            Connect(gateway, ConnectorLocation.Right, Add<EndEvent>(340, 100), ConnectorLocation.Left);
            Connect(gateway, ConnectorLocation.Bottom, Add<EndEvent>(340, 300), ConnectorLocation.Left);
            gateway.Connectors.GetConnector(ConnectorLocation.Bottom).IsDefault = true;

            ((InclusiveGateway)gateway).SaveConfiguration();

            var config = (Fennorix.Bpmn.Configuration.Gateways.InclusiveGatewayConfiguration)((InclusiveGateway)gateway).Configuration;
            Assert.NotNull(config.DivergenceConfiguration);
            // The default connector is stored by its location name.
            Assert.Equal("Bottom", config.DivergenceConfiguration.DefaultConnector);
        }

        /// <summary>The template version as the export writes it: its graph with every XML as text.</summary>
        private static PackageMessage ToPackage(TemplateVersionRequestResponse version)
        {
            // Maps the designer's version to the export message: each XML goes in as its OuterXml
            // text, a missing parent step id becomes Guid.Empty and a connection's Name goes into
            // Description.
            return new PackageMessage
            {
                Id = Guid.NewGuid(),
                Name = "Process",
                PackageType = PackageType.Version,
                IsBpmn = true,
                Graph = new GraphMessage
                {
                    GraphicConfigurationXml = version.GraphicConfigurationXml.OuterXml,
                    Steps = version.Steps.Select(s => new ExportStep
                    {
                        Id = s.Id,
                        Name = s.Name,
                        Description = s.Description,
                        TemplateStepClassId = s.TemplateStepClassId,
                        ParentTemplateStepId = s.ParentTemplateStepId ?? Guid.Empty,
                        ConfigurationXml = s.ConfigurationXml.OuterXml,
                        GraphicConfigurationXml = s.GraphicConfigurationXml.OuterXml,
                        ResponsesXml = s.ResponsesXml.OuterXml
                    }).ToList(),
                    Connections = version.Connections.Select(c => new ExportConnection
                    {
                        Id = c.Id,
                        Description = c.Name,
                        FromTemplateStepId = c.FromTemplateStepId,
                        FromTemplateStepConnectorId = c.FromTemplateStepConnectorId,
                        ToTemplateStepId = c.ToTemplateStepId,
                        ToTemplateStepConnectorId = c.ToTemplateStepConnectorId,
                        IsAssociation = c.IsAssociation,
                        GraphicConfigurationXml = c.GraphicConfigurationXml.OuterXml
                    }).ToList()
                }
            };
        }
    }
}
