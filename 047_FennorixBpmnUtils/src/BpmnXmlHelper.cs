/*
 * Converts a template package to BPMN 2.0 XML and converts BPMN 2.0 XML back into a template
 * package. Export builds one FlowElement per step by loading its design type through reflection,
 * and adds a synthetic boundary event for each step with a timeout or error connector. It then
 * writes categories, an optional collaboration and pool, the process with its lanes, nested flow
 * elements and flows, and a diagram plane of shapes and edges. Import turns the process and its
 * nested sub-processes into design objects and connection messages, shifts coordinates by a
 * computed origin, snaps each flow end to the nearest side connector and saves the steps. Each
 * public call uses one IdMapper for every Guid/XML id translation, and the later passes depend on
 * mutations made by the earlier ones.
 */
using System.Xml.Linq;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using Fennorix.Export.Messages.Templates;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Windows.Controls.GraphDesign.Configuration;
using Qframework.Common;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Templates;
using System;
using Fennorix.Steps.Design;
using Qframework.Common.Exceptions;
using Fennorix.Bpmn.Utils.Properties;
using Fennorix.Common;
using Fennorix.Bpmn.Configuration;
using Fennorix.Bpmn.Configuration.Activities;
using TemplateStepMessage = Fennorix.Export.Messages.Templates.TemplateStepMessage;

namespace Fennorix.Bpmn.Utils
{
    /// <summary>
    /// Holds no instance state: the namespaces and name tables below are read-only, and everything
    /// else moves through locals and method parameters within a single export or import call.
    /// </summary>
    public static class BpmnXmlHelper
    {
        #region Constants

        /// <summary>
        /// Import compares elements by full XName against these namespaces, so sequence flows,
        /// lanes, shapes and edges declared in any other namespace are not recognised by those
        /// checks.
        /// </summary>
        private static readonly XNamespace BpmnModelNS = "http://www.omg.org/spec/BPMN/20100524/MODEL";

        private static readonly XNamespace BpmnDiagramNS = "http://www.omg.org/spec/BPMN/20100524/DI";

        /// <summary>
        /// This custom namespace holds the element types that have no standard BPMN equivalent, and
        /// the "type" attribute that import checks on sendTask elements; export declares it on the
        /// root with its own prefix.
        /// </summary>
        private static readonly XNamespace FennorixBpmnDiagramNS = "http://dornelix/schema/bpmn/fennorix";

        private static readonly XNamespace OmgDiagramCommonNS = "http://www.omg.org/spec/DD/20100524/DC";

        private static readonly XNamespace OmgDiagramInterchangeNS = "http://www.omg.org/spec/DD/20100524/DI";

        private static readonly XNamespace XsiNS = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Written as xsi:schemaLocation on the definitions root; it pairs the model namespace with
        /// the location of its schema document.
        /// </summary>
        private const string BpmnSchemaLocation = "http://www.omg.org/spec/BPMN/20100524/MODEL http://www.omg.org/spec/BPMN/2.0/20100501/BPMN20.xsd";

        /// <summary>
        /// The definitions id is appended to this prefix to form the targetNamespace, so every
        /// export gets a target namespace as unique as its id.
        /// </summary>
        private const string DefinitionsUrlPrefix = "http://www.dornelix.com/fennorix/definitions/";

        /// <summary>
        /// Written as the resolution attribute of BPMNDiagram; shape and waypoint coordinates are
        /// still written unscaled in drawing units.
        /// </summary>
        private const int ResolutionPpi = 110;

        /// <summary>
        /// Import checks membership by local name only, so an element with one of these names in
        /// any namespace becomes a step. The same list also splits diagram elements by ElementType,
        /// and it includes the custom names so that exported custom types survive a round trip.
        /// </summary>
        private static readonly List<string> StepElementNames = new List<string> { "task", "manualTask", "userTask", "serviceTask", "scriptTask", "businessRuleTask", "sendTask", "receiveTask", "subProcess", "adHocSubProcess", "transaction", "callActivity", "startEvent", "endEvent", "intermediateCatchEvent", "intermediateThrowEvent", "complexGateway", "eventBasedGateway", "exclusiveGateway", "inclusiveGateway", "parallelGateway", "group", "dataObjectReference", "dataStoreReference", "textAnnotation", "asyncServiceTask", "mailTask", "formulaTask", "userNotificationTask" };

        /// <summary>
        /// These local names become FlowElements without a design step. On import they only mark
        /// connectors of the step named in their attachedToRef, which GetNonStepFlowElement reads
        /// unconditionally.
        /// </summary>
        private static readonly List<string> NonStepElementNames = new List<string> { "boundaryEvent", "implicitThrowEvent" };

        #endregion

        #region Export

        public static XDocument TemplateVersionToBpmnXml(PackageMessage version, GetStepClasses getStepClasses)
        {
            // One mapper serves the whole export, so the model ids written for steps, flows and
            // the process are the same strings that the diagram shapes and edges later reference
            // through bpmnElement.
            var idMapper = new IdMapper();

            // A fresh Guid per export, so two exports of the same version get different
            // definitions ids and target namespaces.
            var definitionsId = idMapper.GetId(Guid.NewGuid());

            var doc = new XDocument(new XElement(BpmnModelNS + "definitions",
                                                 new XAttribute(XNamespace.Xmlns + "bpmndi", BpmnDiagramNS),
                                                 new XAttribute(XNamespace.Xmlns + "qflowbpmn", FennorixBpmnDiagramNS),
                                                 new XAttribute(XNamespace.Xmlns + "dc", OmgDiagramCommonNS),
                                                 new XAttribute(XNamespace.Xmlns + "di", OmgDiagramInterchangeNS),
                                                 new XAttribute(XNamespace.Xmlns + "xsi", XsiNS),
                                                 new XAttribute("id", definitionsId),
                                                 new XAttribute("targetNamespace", DefinitionsUrlPrefix + definitionsId),
                                                 new XAttribute(XsiNS + "schemaLocation", BpmnSchemaLocation)));

            // GetFlowElements fills this list as a side effect, once for each group step that has
            // a description; the category ids it assigns are referenced by the elements and flows
            // written later.
            var categories = new List<Category>();

            // Besides building the elements, this call rewrites version.Graph.Connections so that
            // connections leaving a step's timeout or error connector start at the synthetic
            // boundary event instead. Every later step that reads connections sees the rewired
            // data, and the change persists in the caller's version.
            var flowElements = GetFlowElements(version, idMapper, categories, getStepClasses);

            var definitions = doc.Root;

            if (categories.Count > 0)
            {
                // Each category is wrapped in a category element with a new id. The inner
                // categoryValue id is the CategoryId that GetFlowElements gave the group, so the
                // group's categoryValueRef attribute and the flows' categoryValueRef children
                // resolve to it.
                foreach (var category in categories)
                {
                    definitions.Add(new XElement(BpmnModelNS + "category",
                                                 new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                                 new XElement(BpmnModelNS + "categoryValue",
                                                              new XAttribute("id", category.Id),
                                                              new XAttribute("value", category.Value))));
                }
            }

            var process = new XElement(BpmnModelNS + "process",
                                       new XAttribute("id", idMapper.GetId(version.Id)),
                                       new XAttribute("name", version.Name));

            // The size covers all top-level steps and is never smaller than 500 by 500; GetLanes
            // stretches lanes to it so the pool encloses every step.
            var processSize = GetProcessSize(flowElements);
            // A graph without stored graphic configuration gets a default configuration, which
            // yields an empty lane list when it has no swimlines; lane ids come from new Guids
            // through the same mapper.
            var poolLanes = GetLanes(version.Graph.GraphicConfigurationXml != null ?
                                     SerializationUtility.XmlToObject<GraphGraphicConfiguration>(version.Graph.GraphicConfigurationXml) : new GraphGraphicConfiguration(),
                                     processSize, idMapper);

            // Both Guids are created before the branches so the model elements and the diagram
            // shapes built later use the same mapped ids.
            Guid collaborationGuid = Guid.NewGuid();
            Guid participantGuid = Guid.NewGuid();

            // A collaboration and participant are written only when swimlines exist; without lanes
            // the diagram plane points straight at the process instead.
            if (poolLanes.Any())
            {
                // Create pool and participant for the process

                var collaboration = new XElement(BpmnModelNS + "collaboration", new XAttribute("id", idMapper.GetId(collaborationGuid)));
                // processRef is produced by the same idMapper.GetId(version.Id) call used for the
                // process id attribute, and import relies on this reference to pick the process.
                var participant = new XElement(BpmnModelNS + "participant", new XAttribute("id", idMapper.GetId(participantGuid)), new XAttribute("processRef", idMapper.GetId(version.Id)));

                collaboration.Add(participant);
                definitions.Add(collaboration);
            }

            // The definitions children end up in this order: categories, collaboration, process,
            // then the diagram added below.
            definitions.Add(process);

            // The laneSet is added before any flow element so it becomes the first child of the
            // process; only top-level steps are listed in lanes.
            AddLanes(poolLanes, flowElements, process, idMapper);

            // Guid.Empty selects the top-level elements. Sub-process children are nested inside
            // their sub-process element by AddFlowElements rather than written here.
            AddFlowElements(flowElements, Guid.Empty, version.Graph.Connections, process, categories, idMapper);

            // Only connections whose source is a top-level element are written at process level.
            // Boundary events copy their host's parent id, so flows leaving a top-level boundary
            // event are also included here. Flows that start inside a sub-process are written into
            // it by AddSubProcessElementsRecursive.
            AddSequenceFlow(version.Graph.Connections.Where(conn => flowElements.Where(elem => elem.ExportMessage.ParentTemplateStepId == Guid.Empty)
                                                                                .Select(elem => elem.ExportMessage.Id)
                                                                                .Contains(conn.FromTemplateStepId)).ToList(), flowElements, categories, process, idMapper);

            // The diagram element is attached to definitions before its plane is built; XElement
            // children are live objects, so shapes added to the plane later still appear in the
            // output.
            var planeDiagram = new XElement(BpmnDiagramNS + "BPMNDiagram",
                                            new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                            new XAttribute("name", version.Name),
                                            new XAttribute("resolution", ResolutionPpi));

            definitions.Add(planeDiagram);

            XElement plane = null;
            // The same poolLanes test as above decides the plane's bpmnElement: the collaboration
            // id when a pool exists, otherwise the process id.
            if (poolLanes.Any())
            {
                plane = new XElement(BpmnDiagramNS + "BPMNPlane",
                                     new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                     new XAttribute("bpmnElement", idMapper.GetId(collaborationGuid)));

                // Add the pool shape containing the lanes into the plane
                AddParticipantShape(plane, poolLanes, participantGuid, idMapper);

                // Add the lanes shapes into the plane
                AddLanesShapes(poolLanes, plane, idMapper);
            }
            else
            {
                // Without lanes there is no pool or lane shape, and flow element shapes go
                // directly onto a plane bound to the process.
                plane = new XElement(BpmnDiagramNS + "BPMNPlane",
                                     new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                     new XAttribute("bpmnElement", idMapper.GetId(version.Id)));
            }

            planeDiagram.Add(plane);

            // Flattens the top-level elements with the contents of every expanded sub-process. It
            // also resizes each expanded sub-process around its children, so this call must run
            // before shapes are written from the step sizes.
            var flowElementsInDiagram = GetFlowElementsInDiagramRecursive(flowElements, Guid.Empty, PointF.Empty);

            // Add all the step shapes into the plane
            AddFlowElementsShapes(flowElementsInDiagram, plane, idMapper);

            // Add all the step edges into the plane
            AddSequenceFlowEdges(version.Graph.Connections, flowElementsInDiagram, plane, idMapper);

            // Children of collapsed sub-processes get their shapes and edges on the same main
            // plane, after the top-level shapes and edges.
            AddCollapsedSubProcessDiagrams(flowElements, version.Graph.Connections, definitions, idMapper, plane);

            return doc;
        }

        private static void AddCollapsedSubProcessDiagrams(List<FlowElement> flowElements, List<TemplateStepConnectionMessage> connections, XElement definitions, IdMapper idMapper, XElement processPlane)
        {
            // For each collapsed sub-process, this draws its direct children and the contents of
            // any expanded sub-processes among them; the ToList takes a snapshot of the matches
            // before any shapes are added.
            foreach (var subProcess in flowElements.Where(elem => elem.Step is Bpmn.Design.Activities.SubProcess && !(elem.Step as Bpmn.Design.Activities.SubProcess).Expanded).ToList())
            {
                // Create the shapes for the flow elements
                var subProcessShapes = new ShapeCollection(from elem in flowElements where elem.ExportMessage.ParentTemplateStepId == subProcess.ExportMessage.Id select elem.Step);

                // Passing PointF.Empty makes the call treat the sub-process as a root, so the
                // collapsed sub-process keeps its own bounds and only its expanded descendants are
                // resized.
                var subProcesFlowElements = GetFlowElementsInDiagramRecursive(flowElements, subProcess.ExportMessage.Id, PointF.Empty);

                AddFlowElementsShapes(subProcesFlowElements, processPlane, idMapper);

                // Add all the step and non-step edges into the plane
                AddSequenceFlowEdges(connections, subProcesFlowElements, processPlane, idMapper);
            }
        }

        /// <summary>
        /// A connection is drawn only when both of its ends are in the given element list, so
        /// passing the top-level list or a sub-process list selects the matching subset of edges.
        /// Ends are matched on the design Step.Id, which for synthetic boundary events is the
        /// event's own Guid.
        /// </summary>
        private static void AddSequenceFlowEdges(List<TemplateStepConnectionMessage> connections, List<FlowElement> flowElements, XElement plane, IdMapper idMapper)
        {
            foreach (TemplateStepConnectionMessage conn in connections)
            {
                XElement edge = new XElement(BpmnDiagramNS + "BPMNEdge",
                                             new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                             new XAttribute("bpmnElement", idMapper.GetId(conn.Id)));

                FlowElement from = flowElements.Find(elem => elem.Step.Id == conn.FromTemplateStepId);

                FlowElement to = flowElements.Find(elem => elem.Step.Id == conn.ToTemplateStepId);

                // The hidden entry and exit connections that import creates for sub-processes are
                // skipped, because they have no visible geometry.
                if (from != null && to != null && conn.FromTemplateStepConnectorId != "_EnterSubProcess" && conn.FromTemplateStepConnectorId != "_ExitSubProcess")
                {
                    // Connectors are looked up by the connector name stored on the connection, and
                    // their Location gives the edge's first and last waypoints in drawing
                    // coordinates.
                    var fromConnector = from.Step.Connectors[conn.FromTemplateStepConnectorId];
                    var toConnector = to.Step.Connectors[conn.ToTemplateStepConnectorId];

                    XElement waypointFrom = new XElement(OmgDiagramInterchangeNS + "waypoint",
                                                         new XAttribute("x", fromConnector.Location.X),
                                                         new XAttribute("y", fromConnector.Location.Y));

                    XElement waypointTo = new XElement(OmgDiagramInterchangeNS + "waypoint",
                                                       new XAttribute("x", toConnector.Location.X),
                                                       new XAttribute("y", toConnector.Location.Y));
                    edge.Add(waypointFrom);

                    // Intermediate waypoints come from the InsertionPoints children of the stored
                    // graphic configuration, in document order. If that XML is null, cannot be
                    // parsed or has no InsertionPoints element, the exception is discarded and the
                    // edge keeps only the waypoints added before the failure.
                    try
                    {
                        XmlDocument connectionGraphicConfigurationXml = new XmlDocument();
                        connectionGraphicConfigurationXml.LoadXml(conn.GraphicConfigurationXml);

                        foreach (XmlNode p in connectionGraphicConfigurationXml.DocumentElement["InsertionPoints"].ChildNodes)
                        {
                            edge.Add(new XElement(OmgDiagramInterchangeNS + "waypoint",
                                                  new XAttribute("x", p.Attributes["X"].InnerText),
                                                  new XAttribute("y", p.Attributes["Y"].InnerText)));
                        }
                    }
                    catch
                    { }


                    edge.Add(waypointTo);

                    // The label is an empty placeholder that marks the edge as having text; the
                    // text itself goes into the flow's name attribute in the model.
                    if (!string.IsNullOrEmpty(conn.Description))
                        edge.Add(new XElement(BpmnDiagramNS + "BPMNLabel"));

                    plane.Add(edge);
                }
            }
        }

        /// <summary>
        /// Bounds come straight from the design step's current position and size, so any resizing
        /// done by GetFlowElementsInDiagramRecursive is already reflected. bpmnElement is the
        /// FlowElement Id, which is the same string written as the model element's id.
        /// </summary>
        private static void AddFlowElementsShapes(List<FlowElement> flowElements, XElement plane, IdMapper idMapper)
        {
            foreach (var flowElement in flowElements)
            {
                XElement taskShape = new XElement(BpmnDiagramNS + "BPMNShape",
                                                  new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                                  new XAttribute("bpmnElement", flowElement.Id),
                                                  new XElement(OmgDiagramCommonNS + "Bounds",
                                                               new XAttribute("x", flowElement.Step.X),
                                                               new XAttribute("y", flowElement.Step.Y),
                                                               new XAttribute("width", flowElement.Step.Width),
                                                               new XAttribute("height", flowElement.Step.Height)));

                // An empty label placeholder is added only for named elements, just as edges get
                // one only when they have a description.
                if (!string.IsNullOrEmpty(flowElement.Name))
                {
                    taskShape.Add(new XElement(BpmnDiagramNS + "BPMNLabel"));
                }

                // Exclusive gateways are always drawn with their marker visible. For
                // sub-processes, isExpanded is written as "true" or "false"; import reads this
                // attribute back to restore the Expanded flag.
                if (flowElement.Step is Bpmn.Design.Gateways.ExclusiveGateway)
                {
                    taskShape.Add(new XAttribute("isMarkerVisible", bool.TrueString.ToLower()));
                }
                else if (flowElement.Step is Fennorix.Bpmn.Design.Activities.SubProcess)
                {
                    taskShape.Add(new XAttribute("isExpanded", (flowElement.Step as Bpmn.Design.Activities.SubProcess).Expanded.ToString().ToLower()));
                }

                plane.Add(taskShape);
            }
        }

        /// <summary>
        /// Walks the elements whose parent is parentId in list order and appends each one. For
        /// every expanded sub-process it recurses immediately, so a parent is always followed by
        /// its contents. A non-empty origin marks a recursive call, and in that case the parent's
        /// design step is resized to enclose its children before they are listed.
        /// </summary>
        private static List<FlowElement> GetFlowElementsInDiagramRecursive(List<FlowElement> flowElements, Guid parentId, PointF origin)
        {
            List<FlowElement> result = new List<FlowElement>();
            // The origin is the sub-process position, so an expanded sub-process placed exactly at
            // (0,0) arrives as PointF.Empty and keeps its own bounds.
            if (origin != PointF.Empty)
            {
                FlowElement parent = flowElements.Where(e => e.ExportMessage.Id == parentId).FirstOrDefault();
                if (parent != null)
                {
                    var childShapes = new ShapeCollection(from elem in flowElements where elem.ExportMessage.ParentTemplateStepId == parentId select elem.Step);
                    if (childShapes.Count > 0)
                    {
                        // The children's rectangle is grown by 25 units on every side. For
                        // example, children spanning (100,100) to (300,200) give a 200x100
                        // rectangle, and the parent becomes (75,75) with size 250x150.
                        var rect = childShapes.ShapesRectangle;
                        rect.Inflate(25, 25);
                        // The parent's step object is changed in place. The parent was already
                        // added to the caller's result by reference, so the shape written later
                        // uses the new bounds.
                        parent.Step.X = rect.X;
                        parent.Step.Y = rect.Y;
                        parent.Step.Width = rect.Width;
                        parent.Step.Height = rect.Height;
                    }
                }
            }
            // Boundary events share their host's parent id, so they are listed next to their host
            // at the same level.
            foreach (var element in flowElements.Where(elem => elem.ExportMessage.ParentTemplateStepId == parentId))
            {
                result.Add(element);
                if (element.Step is Fennorix.Bpmn.Design.Activities.SubProcess)
                {
                    var subProcess = element.Step as Fennorix.Bpmn.Design.Activities.SubProcess;
                    if (subProcess.Expanded)
                        result.AddRange(GetFlowElementsInDiagramRecursive(flowElements, element.ExportMessage.Id, new PointF(subProcess.X, subProcess.Y)));
                }
            }

            return result;
        }

        /// <summary>
        /// The pool starts 30 units to the left of the leftmost lane, at the top of the topmost
        /// lane. When any horizontal lane exists, the pool takes the first horizontal lane's width
        /// plus 30 and the sum of the horizontal heights, and vertical lanes are then ignored for
        /// sizing. For example, horizontal lanes of height 200 and 300 and width 500 starting at
        /// (0,0) give a pool at (-30,0) sized 530x500.
        /// </summary>
        private static void AddParticipantShape(XElement plane, List<Lane> lanes, Guid participantGuid, IdMapper idMapper)
        {
            if (lanes.Any())
            {
                float x = lanes.Min(l => l.X) - 30;
                float y = lanes.Min(l => l.Y);

                float width = 0;
                float height = 0;

                Lane horizontalLane = lanes.FirstOrDefault(l => l.IsHorizontal);
                if (horizontalLane != null)
                {
                    width = horizontalLane.Width + 30;
                    height = lanes.Where(l => l.IsHorizontal).Sum(l => l.Height);
                }
                else
                {
                    Lane verticalLane = lanes.FirstOrDefault(l => !l.IsHorizontal);
                    if (verticalLane != null)
                    {
                        // With only vertical lanes, the widths add up across the pool and the
                        // height comes from the first vertical lane, since GetLanes gives every
                        // vertical lane the full process height.
                        width = lanes.Where(l => !l.IsHorizontal).Sum(l => l.Width) + 30;
                        height = verticalLane.Height;
                    }
                }

                var poolShape = new XElement(BpmnDiagramNS + "BPMNShape",
                                             new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                             new XAttribute("bpmnElement", idMapper.GetId(participantGuid)),
                                             new XElement(OmgDiagramCommonNS + "Bounds",
                                                          new XAttribute("x", x),
                                                          new XAttribute("y", y),
                                                          new XAttribute("width", width),
                                                          new XAttribute("height", height)),
                                             new XElement(BpmnDiagramNS + "BPMNLabel"));

                plane.Add(poolShape);
            }
        }

        /// <summary>
        /// Each lane shape carries isHorizontal explicitly, and import uses that attribute to sort
        /// lanes back into horizontal and vertical swimlines.
        /// </summary>
        private static void AddLanesShapes(List<Lane> lanes, XElement plane, IdMapper idMapper)
        {
            foreach (var lane in lanes)
            {
                XElement laneShape = new XElement(BpmnDiagramNS + "BPMNShape",
                                                  new XAttribute("id", idMapper.GetId(Guid.NewGuid())),
                                                  new XAttribute("bpmnElement", lane.Id),
                                                  new XAttribute("isHorizontal", lane.IsHorizontal.ToString().ToLower()),
                                                  new XElement(OmgDiagramCommonNS + "Bounds",
                                                               new XAttribute("x", lane.X),
                                                               new XAttribute("y", lane.Y),
                                                               new XAttribute("width", lane.Width),
                                                               new XAttribute("height", lane.Height)),
                                                  new XElement(BpmnDiagramNS + "BPMNLabel"));

                plane.Add(laneShape);
            }
        }

        /// <summary>
        /// For each connection, both ends are found by ExportMessage.Id among all flow elements,
        /// and the flow is written into the given container element. The connection's graphic
        /// configuration is parsed before the endpoint checks, so each connection handed in must
        /// carry XML that LoadXml can parse.
        /// </summary>
        private static void AddSequenceFlow(List<TemplateStepConnectionMessage> connections, List<FlowElement> stepElements, List<Category> categories, XElement process, IdMapper idMapper)
        {
            foreach (TemplateStepConnectionMessage conn in connections)
            {
                // This Connection only serves to read the name and visibility from the stored
                // graphic configuration; both are read after GraphicConfiguration is assigned
                // below.
                Connection connection = new Connection();

                XmlDocument graphicConfigXml = new XmlDocument();
                graphicConfigXml.LoadXml(conn.GraphicConfigurationXml);

                FlowElement from = stepElements.Find(s => s.ExportMessage.Id == conn.FromTemplateStepId);
                FlowElement to = stepElements.Find(s => s.ExportMessage.Id == conn.ToTemplateStepId);

                if (from != null && from.Step != null && to != null && to.Step != null)
                {
                    // A connection whose connector names are not found on either step is skipped
                    // entirely and writes no flow.
                    Connector fromConnector = from.Step.Connectors[conn.FromTemplateStepConnectorId];
                    Connector toConnector = to.Step.Connectors[conn.ToTemplateStepConnectorId];

                    if (fromConnector != null && toConnector != null)
                    {
                        connection.From = fromConnector;
                        connection.To = toConnector;
                        connection.GraphicConfiguration = graphicConfigXml;

                        // Non-association connections become sequenceFlow. An association touching
                        // a text annotation stays an association. An association touching a data
                        // object or data store becomes a dataInputAssociation, which is nested
                        // inside its target element rather than written at process level.
                        string connectionType = "";
                        if (conn.IsAssociation)
                        {
                            if (from.ElementType == "textAnnotation" || to.ElementType == "textAnnotation")
                            {
                                connectionType = "association";
                            }
                            else if (from.ElementType == "dataStoreReference" || to.ElementType == "dataStoreReference" || from.ElementType == "dataObjectReference" || to.ElementType == "dataObjectReference")
                            {
                                connectionType = "dataInputAssociation";

                                XElement association = new XElement(BpmnModelNS + connectionType,
                                                                     new XAttribute("id", idMapper.GetId(conn.Id)),
                                                                     new XAttribute("name", connection.Text),
                                                                     new XAttribute("sourceRef", idMapper.GetId(conn.FromTemplateStepId)),
                                                                     new XAttribute("targetRef", idMapper.GetId(conn.ToTemplateStepId)));

                                // The association is placed inside the element whose id matches
                                // the connection's target, searching the given container and then
                                // its sub-processes.
                                AddAssociation(association, process, conn.ToTemplateStepId, idMapper, false);
                            }
                        }
                        else
                        {
                            connectionType = "sequenceFlow";
                        }

                        // Connections whose graphic configuration marks them hidden are left out
                        // of the model. dataInputAssociation was already placed inside its target
                        // above and is not added a second time.
                        if (connection.Visible && connectionType != "dataInputAssociation")
                        {
                            XElement sequenceFlow;

                            // A boundary event's model element is attached to a host, and this
                            // association takes the host's model id (AttachedTo) as its sourceRef
                            // rather than the event's own id.
                            if (connectionType == "association" && from.ElementType == "boundaryEvent")
                            {
                                sequenceFlow = new XElement(BpmnModelNS + connectionType,
                                                             new XAttribute("id", idMapper.GetId(conn.Id)),
                                                             new XAttribute("name", connection.Text),
                                                             new XAttribute("sourceRef", from.AttachedTo),
                                                             new XAttribute("targetRef", idMapper.GetId(conn.ToTemplateStepId)));
                            }
                            else
                            {
                                sequenceFlow = new XElement(BpmnModelNS + connectionType,
                                                             new XAttribute("id", idMapper.GetId(conn.Id)),
                                                             new XAttribute("name", connection.Text),
                                                             new XAttribute("sourceRef", idMapper.GetId(conn.FromTemplateStepId)),
                                                             new XAttribute("targetRef", idMapper.GetId(conn.ToTemplateStepId)));
                            }

                            // A flow is tagged with every category whose group rectangle strictly
                            // contains both of its connector points; flows that cross a group
                            // border get no tag for that group.
                            if (categories.Count > 0)
                            {
                                foreach (var category in categories)
                                {
                                    if (IsContainedInGroup(fromConnector, category.Group.Step) && IsContainedInGroup(toConnector, category.Group.Step))
                                    {
                                        sequenceFlow.Add(new XElement(BpmnModelNS + "categoryValueRef", category.Id));
                                    }
                                }
                            }

                            process.Add(sequenceFlow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the association to the direct child of the given element whose id equals the
        /// mapped target id. Otherwise it descends into the first subProcess child only and stops
        /// there. If no element matches along that path, the association is not written anywhere.
        /// </summary>
        private static void AddAssociation(XElement dataAssociation, XElement process, Guid connectionTo, IdMapper idMapper, bool isInSubprocess)
        {
            XElement fromStepInSubprocess = process.Elements().FirstOrDefault(c => c.Attribute("id") != null && c.Attribute("id").Value == idMapper.GetId(connectionTo));
            if (fromStepInSubprocess != null)
            {
                fromStepInSubprocess.Add(dataAssociation);
                isInSubprocess = true;
                return;
            }
            else
            {
                foreach (var child in process.Elements())
                {
                    if (child.Name == BpmnModelNS + "subProcess")
                    {
                        AddAssociation(dataAssociation, child, connectionTo, idMapper, isInSubprocess);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every element whose parent is parentId, in list order, into the given container.
        /// Sub-processes are filled with their own children and flows before they are appended, so
        /// the nested XML is complete when it is attached.
        /// </summary>
        private static void AddFlowElements(List<FlowElement> flowElements, Guid parentId, List<TemplateStepConnectionMessage> connections, XElement process, List<Category> categories, IdMapper idMapper)
        {
            foreach (var element in flowElements.Where(elem => elem.ExportMessage.ParentTemplateStepId == parentId))
            {
                // Elements without an explicit namespace use the BPMN model namespace; synthetic
                // boundary events never get one. Custom step types are written in the custom
                // namespace chosen by GetStepFlowElementType.
                XElement elem = new XElement((element.ElementNS ?? BpmnModelNS) + element.ElementType,
                                             new XAttribute("id", element.Id),
                                             new XAttribute("name", element.Name));

                // Groups refer to their own category through a categoryValueRef attribute, while
                // other elements get one categoryValueRef child for each group that strictly
                // contains them.
                if (element.Step is Bpmn.Design.Artifacts.Group)
                {
                    if (!string.IsNullOrEmpty(element.CategoryId))
                        elem.Add(new XAttribute("categoryValueRef", element.CategoryId));
                }
                else
                {
                    foreach (var category in categories)
                    {
                        if (IsContainedInGroup(element.Step, category.Group.Step))
                        {
                            elem.Add(new XElement(BpmnModelNS + "categoryValueRef", category.Id));
                        }
                    }
                }

                // Text annotations keep their text in a child text element, which import reads
                // back into the design step's Name.
                if (element.Step is Bpmn.Design.Artifacts.TextAnnotation)
                {
                    elem.Add(new XElement(BpmnModelNS + "text", (element.Step as Bpmn.Design.Artifacts.TextAnnotation).Text));
                }

                // Incoming references list the connections that end at this step and that are
                // neither associations nor the hidden sub-process entry or exit connections.
                var incomingFlows = connections.Where(conn => conn.ToTemplateStepId == element.Step.Id &&
                                                      conn.ToTemplateStepConnectorId != "_EnterSubProcess" &&
                                                      conn.ToTemplateStepConnectorId != "_ExitSubProcess" &&
                                                      !conn.IsAssociation).ToList();
                foreach (var flow in incomingFlows)
                {
                    elem.Add(new XElement(BpmnModelNS + "incoming", idMapper.GetId(flow.Id)));
                }

                // Outgoing references list the connections that leave this step, excluding
                // associations and those whose target connector is the hidden sub-process entry or
                // exit.
                var outgoingFlows = connections.Where(conn => conn.FromTemplateStepId == element.Step.Id &&
                                                      conn.ToTemplateStepConnectorId != "_EnterSubProcess" &&
                                                      conn.ToTemplateStepConnectorId != "_ExitSubProcess" &&
                                                      !conn.IsAssociation).ToList();
                foreach (var flow in outgoingFlows)
                {
                    elem.Add(new XElement(BpmnModelNS + "outgoing", idMapper.GetId(flow.Id)));
                }

                // An event definition child such as timerEventDefinition is added with a fresh id,
                // in the same namespace as the element. Elements without a subtype get no
                // definition child.
                if (!string.IsNullOrEmpty(element.ElementSubType))
                {
                    XElement eventDefinition = new XElement((element.ElementNS ?? BpmnModelNS) + element.ElementSubType,
                                                            new XAttribute("id", idMapper.GetId(Guid.NewGuid())));
                    elem.Add(eventDefinition);
                }

                // Set only on synthetic boundary events, where it carries the host step's model
                // id.
                if (!string.IsNullOrEmpty(element.AttachedTo))
                {
                    elem.Add(new XAttribute("attachedToRef", element.AttachedTo));
                }

                // default holds the mapped id of the connection leaving the step's default
                // connector, as found by GetFlowElements.
                if (!string.IsNullOrEmpty(element.DefaultConnectionId))
                {
                    elem.Add(new XAttribute("default", element.DefaultConnectionId));
                }

                if (element.Step is Bpmn.Design.Gateways.Gateway)
                {
                    string gatewayDirection;
                    // More than one outgoing flow always gives Diverging, even when there is also
                    // more than one incoming flow. For example, 2 in and 2 out gives Diverging, 3
                    // in and 1 out gives Converging, and 1 in and 1 out gives Unspecified.
                    if (outgoingFlows.Count > 1)
                    {
                        gatewayDirection = "Diverging";
                    }
                    else if (incomingFlows.Count > 1)
                    {
                        gatewayDirection = "Converging";
                    }
                    else
                    {
                        gatewayDirection = "Unspecified";
                    }

                    elem.Add(new XAttribute("gatewayDirection", gatewayDirection));
                }
                else if (element.Step is Bpmn.Design.Activities.SubProcess)
                {
                    //Create sub process shapes and edges recursively
                    AddSubProcessElementsRecursive(flowElements, element.ExportMessage.Id, connections, elem, categories, idMapper);
                }

                // The element is appended only after its attributes, children and any nested
                // sub-process content are in place.
                process.Add(elem);
            }
        }

        /// <summary>
        /// Uses strict inequalities, so a step touching the group border is not contained. For
        /// example, with a group at (0,0) sized 100x100, a step at (10,10) sized 80x80 ends at 90
        /// and is contained, but a step 90 wide ends at 100 and is not.
        /// </summary>
        private static bool IsContainedInGroup(StepDesignBase step, StepDesignBase group)
        {
            if (step.X > group.X &&
                step.X + step.Width < group.X + group.Width &&
                step.Y > group.Y &&
                step.Y + step.Height < group.Y + group.Height)
                return true;

            return false;
        }

        /// <summary>
        /// Tests a single connector point against the group rectangle, again with strict bounds, so
        /// a point lying exactly on the group's edge counts as outside.
        /// </summary>
        private static bool IsContainedInGroup(Connector conn, StepDesignBase group)
        {
            if (conn.Location.X > group.X &&
                conn.Location.X < group.X + group.Width &&
                conn.Location.Y > group.Y &&
                conn.Location.Y < group.Y + group.Height)
                return true;

            return false;
        }

        /// <summary>
        /// Writes the children of one sub-process and then the flows that start at one of those
        /// children. Because AddFlowElements calls back here for nested sub-processes, the
        /// recursion follows any depth of nesting.
        /// </summary>
        private static void AddSubProcessElementsRecursive(List<FlowElement> flowElements, Guid parentId, List<TemplateStepConnectionMessage> connections, XElement parent, List<Category> categories, IdMapper idMapper)
        {
            AddFlowElements(flowElements, parentId, connections, parent, categories, idMapper);

            AddSequenceFlow(connections.Where(conn => flowElements.Where(elem => elem.ExportMessage.ParentTemplateStepId == parentId)
                                                                       .Select(elem => elem.ExportMessage.Id)
                                                                       .Contains(conn.FromTemplateStepId)).ToList(), flowElements, categories, parent, idMapper);
        }

        /// <summary>
        /// Builds one lane element per lane. Each top-level element whose top-left corner lies
        /// inside a lane is listed under that lane as a flowNodeRef. When the graph has both
        /// vertical and horizontal swimlines, a step can be listed in one lane of each kind.
        /// </summary>
        private static void AddLanes(List<Lane> lanes, List<FlowElement> flowElements, XElement process, IdMapper idMapper)
        {
            if (lanes.Count > 0)
            {
                XElement laneSet = new XElement(BpmnModelNS + "laneSet", new XAttribute("id", idMapper.GetId(Guid.NewGuid())));
                process.Add(laneSet);

                foreach (var lane in lanes)
                {
                    XElement laneElement = new XElement(BpmnModelNS + "lane",
                                                        new XAttribute("id", lane.Id),
                                                        new XAttribute("name", lane.Name));

                    foreach (var elem in flowElements.Where(_elem => _elem.ExportMessage.ParentTemplateStepId == Guid.Empty && IsInLane(_elem.Step, lane)))
                    {
                        laneElement.Add(new XElement(BpmnModelNS + "flowNodeRef", elem.Id));
                    }

                    laneSet.Add(laneElement);
                }
            }
        }

        /// <summary>
        /// Starts from 490 on each axis so a small or empty graph still gets a 500x500 process, and
        /// adds 10 units of margin to the furthest extent. For example, a step at x=600 with width
        /// 120 gives maxX 720 and a width of 730.
        /// </summary>
        private static SizeF GetProcessSize(List<FlowElement> flowElements)
        {
            float maxX = 490, maxY = 490;
            // checking from top level steps only
            foreach (var elem in flowElements.Where(elem => elem.ExportMessage.ParentTemplateStepId == Guid.Empty))
            {
                if (elem.Step.X + elem.Step.Width > maxX)
                    maxX = elem.Step.X + elem.Step.Width;

                if (elem.Step.Y + elem.Step.Height > maxY)
                    maxY = elem.Step.Y + elem.Step.Height;
            }

            return new SizeF(maxX + 10, maxY + 10);
        }

        /// <summary>
        /// Only the step's top-left point is tested against the lane rectangle, so a step
        /// straddling two lanes is assigned by where its corner falls.
        /// </summary>
        private static bool IsInLane(StepDesignBase step, Lane lane)
        {
            return RectangularPainter.IsInRectangle(new PointF(step.X, step.Y), new RectangleF(lane.X, lane.Y, lane.Width, lane.Height));
        }

        /// <summary>
        /// Vertical swimlines are laid out left to right from x=0 at the full process height.
        /// Horizontal swimlines are stacked top to bottom from y=0 at the full process width, using
        /// the swimline Width value as the lane height. All vertical lanes come before all
        /// horizontal lanes in the list.
        /// </summary>
        private static List<Lane> GetLanes(GraphGraphicConfiguration graphConfig, SizeF processSize, IdMapper idMapper)
        {
            var result = new List<Lane>();
            float currentX = 0;
            foreach (var line in graphConfig.VerticalSwimLines)
            {
                Lane lane = new Lane(idMapper.GetId(Guid.NewGuid()), line.Text) { IsHorizontal = false, X = currentX, Y = 0, Height = processSize.Height, Width = line.Width };
                result.Add(lane);
                currentX += line.Width;
            }

            // The last vertical lane absorbs any leftover width. For example, widths 200 and 150
            // in a 500-wide process place lanes at x=0 and x=200, and the second grows from 150 to
            // 300.
            if (currentX > 0 && processSize.Width - currentX > 0)
            {
                result[result.Count - 1].Width += processSize.Width - currentX;
            }

            float currentY = 0;
            foreach (var line in graphConfig.HorizontalSwimLines)
            {
                Lane lane = new Lane(idMapper.GetId(Guid.NewGuid()), line.Text) { IsHorizontal = true, X = 0, Y = currentY, Height = line.Width, Width = processSize.Width };
                result.Add(lane);
                currentY += line.Width;
            }

            // Horizontal lanes are added after the vertical ones, so the last entry here is the
            // last horizontal lane, and it absorbs the remaining process height.
            if (currentY > 0 && processSize.Height - currentY > 0)
            {
                result[result.Count - 1].Height += processSize.Height - currentY;
            }

            return result;
        }

        /// <summary>
        /// For each exported step, this instantiates its design type by reflection and fills it
        /// from a business-layer copy of the message. It then wraps the step in a FlowElement,
        /// registers categories and adds a boundary event when needed. Each step's
        /// TemplateStepClassId must be among the returned step classes and its design type must
        /// load, or the lookup or instantiation throws.
        /// </summary>
        private static List<FlowElement> GetFlowElements(PackageMessage version, IdMapper idMapper, List<Category> categories, GetStepClasses getStepClasses)
        {
            List<FlowElement> flowElements = new List<FlowElement>();
            var stepClasses = getStepClasses(true);

            foreach (TemplateStepMessage step in version.Graph.Steps)
            {
                var stepClass = stepClasses.Find(sc => sc.TemplateStepClassId == step.TemplateStepClassId);

                // The design type is resolved from an assembly-qualified name built as
                // "DesignTypeName, AssemblyName", and it must derive from StepDesignBase for the
                // cast to succeed.
                var stepDesign = (StepDesignBase)Activator.CreateInstance(Type.GetType(stepClass.DesignTypeName + ", " + stepClass.AssemblyName));
                // The business-layer message type is a different class from the exported
                // TemplateStepMessage alias. Its XML members are loaded below from the exported
                // string forms before FillFromStepMessage reads them.
                var stepMsg = new Fennorix.BusinessLayer.Messages.Templates.TemplateStepMessage
                {
                    Id = step.Id,
                    Name = step.Name,
                    Description = step.Description,
                };
                stepMsg.ConfigurationXml.LoadXml(step.ConfigurationXml);
                stepMsg.GraphicConfigurationXml.LoadXml(step.GraphicConfigurationXml.ToString());
                // Responses are loaded only when present, so a step with empty responses XML keeps
                // the business-layer message's own ResponsesXml.
                if (!string.IsNullOrEmpty(step.ResponsesXml.ToString()))
                    stepMsg.ResponsesXml.LoadXml(step.ResponsesXml.ToString());

                stepDesign.FillFromStepMessage(stepMsg);

                XNamespace elementNS;
                var flowElement = new FlowElement
                {
                    Id = idMapper.GetId(step.Id),
                    ElementType = GetStepFlowElementType(stepDesign, out elementNS),
                    ElementNS = elementNS,
                    ElementSubType = GetStepFlowElementSubType(stepDesign),
                    Name = step.Name,
                    ExportMessage = step,
                    Step = stepDesign
                };

                flowElements.Add(flowElement);

                // A group becomes a category only when it has a description. The CategoryId is set
                // before the Category is built from the element, and the same id is written on the
                // group and on the categoryValue.
                if (stepDesign is Bpmn.Design.Artifacts.Group && !string.IsNullOrEmpty(step.Description))
                {
                    flowElement.CategoryId = idMapper.GetId(Guid.NewGuid());
                    categories.Add(new Category(flowElement));
                }

                // Only the first connector flagged as error or timeout produces a boundary event,
                // so a step with both flags gets a single event.
                Connector eventConnector = GetEventConnector(stepDesign);
                if (eventConnector != null)
                {
                    Guid eventGuid = Guid.NewGuid();

                    // The synthetic event copies its host's parent id, so it is written in the
                    // same container as the host; AttachedTo holds the host's model id.
                    var boundaryEvent = new FlowElement
                    {
                        Id = idMapper.GetId(eventGuid),
                        Name = string.Empty,
                        ElementType = "boundaryEvent",
                        AttachedTo = flowElement.Id,
                        ExportMessage = new TemplateStepMessage { Id = eventGuid, ParentTemplateStepId = flowElement.ExportMessage.ParentTemplateStepId }
                    };

                    // Timeout is checked first, so a connector flagged as both timeout and error
                    // yields a timer boundary event. GetEventConnector only returns flagged
                    // connectors, so one of the two branches always assigns Step.
                    if (eventConnector.IsTimeOut)
                    {
                        boundaryEvent.Step = new Bpmn.Design.Events.TimerIntermediateEvent();
                        boundaryEvent.ElementSubType = GetStepFlowElementSubType(boundaryEvent.Step);
                    }
                    else if (eventConnector.IsError)
                    {
                        boundaryEvent.Step = new Bpmn.Design.Events.IntermediateEvent();
                        boundaryEvent.ElementSubType = "errorEventDefinition";
                    }

                    // The event is centred on the connector point. For example, a connector at
                    // (300,150) with a 30x30 event places the event at (285,135).
                    boundaryEvent.Step.Id = eventGuid;
                    boundaryEvent.Step.X = eventConnector.Location.X - boundaryEvent.Step.Width / 2;
                    boundaryEvent.Step.Y = eventConnector.Location.Y - boundaryEvent.Step.Height / 2;

                    // Connections that left the host through this connector now leave from the
                    // event, using the connector's location name as the connector id on the event
                    // side. These assignments change the caller's connection messages.
                    foreach (TemplateStepConnectionMessage conn in version.Graph.Connections.Where(conn => conn.FromTemplateStepId == flowElement.Step.Id &&
                                                                                                           conn.FromTemplateStepConnectorId == eventConnector.Name))
                    {
                        conn.FromTemplateStepId = eventGuid;
                        conn.FromTemplateStepConnectorId = eventConnector.ConnectorLocation.ToString();
                    }

                    flowElements.Add(boundaryEvent);
                }

                Connector defaultConnector = GetDefaultConnector(stepDesign);
                if (defaultConnector != null)
                {
                    // The first connection leaving the default connector becomes the element's
                    // default flow; if none leaves it, no default attribute is written.
                    var defaultConn = version.Graph.Connections.Find(conn => conn.FromTemplateStepId == flowElement.Step.Id &&
                                                                             conn.FromTemplateStepConnectorId == defaultConnector.Name);

                    if (defaultConn != null)
                        flowElement.DefaultConnectionId = idMapper.GetId(defaultConn.Id);
                }
            }

            return flowElements;
        }

        /// <summary>
        /// Order matters wherever design types may derive from one another. The more specific
        /// checks come first, and anything unmatched is exported as a plain task. The Fennorix-only
        /// types are put in the Fennorix namespace so that other tools can skip them.
        /// </summary>
        private static string GetStepFlowElementType(StepDesignBase step, out XNamespace nameSpace)
        {
            // The namespace starts as the BPMN model namespace and changes only for the
            // custom-only types returned below.
            nameSpace = BpmnModelNS;
            if (step is Fennorix.Bpmn.Design.Activities.AsyncServiceTask)
            {
                nameSpace = FennorixBpmnDiagramNS;
                return "asyncServiceTask";
            }
            if (step is Fennorix.Bpmn.Design.Activities.ServiceTask)
                return "serviceTask";
            if (step is Fennorix.Bpmn.Design.Activities.MailTask)
            {
                nameSpace = FennorixBpmnDiagramNS;
                return "mailTask";
            }
            if (step is Fennorix.Bpmn.Design.Activities.CallActivity)
                return "callActivity";
            if (step is Fennorix.Bpmn.Design.Activities.FormulaTask)
            {
                nameSpace = FennorixBpmnDiagramNS;
                return "formulaTask";
            }
            if (step is Fennorix.Bpmn.Design.Activities.ScriptTask)
                return "scriptTask";
            if (step is Fennorix.Bpmn.Design.Activities.SubProcess)
                return "subProcess";
            if (step is Fennorix.Bpmn.Design.Activities.UserNotificationTask)
            {
                nameSpace = FennorixBpmnDiagramNS;
                return "userNotificationTask";
            }
            if (step is Fennorix.Bpmn.Design.Activities.UserTask)
                return "userTask";
            else if (step is Fennorix.Bpmn.Design.Events.CatchSignalIntermediateEvent ||
                     step is Fennorix.Bpmn.Design.Events.TimerIntermediateEvent)
                return "intermediateCatchEvent";
            else if (step is Fennorix.Bpmn.Design.Events.TerminateEndEvent ||
                     step is Fennorix.Bpmn.Design.Events.EndEvent)
                return "endEvent";
            else if (step is Fennorix.Bpmn.Design.Events.ThrowSignalIntermediateEvent ||
                     step is Fennorix.Bpmn.Design.Events.IntermediateEvent)
                return "intermediateThrowEvent";
            else if (step is Fennorix.Bpmn.Design.Events.StartEvent)
                return "startEvent";
            else if (step is Fennorix.Bpmn.Design.Gateways.ExclusiveGateway)
                return "exclusiveGateway";
            else if (step is Fennorix.Bpmn.Design.Gateways.InclusiveGateway)
                return "inclusiveGateway";
            else if (step is Fennorix.Bpmn.Design.Gateways.ParallelGateway)
                return "parallelGateway";
            else if (step is Fennorix.Bpmn.Design.Artifacts.Group)
                return "group";
            else if (step is Fennorix.Bpmn.Design.Artifacts.DataObjectReference)
                return "dataObjectReference";
            else if (step is Fennorix.Bpmn.Design.Artifacts.DataStoreReference)
                return "dataStoreReference";
            else if (step is Fennorix.Bpmn.Design.Artifacts.TextAnnotation)
                return "textAnnotation";
            else
                return "task";
        }

        /// <summary>
        /// Supplies the event definition child for each kind of event. A null result means
        /// AddFlowElements adds no definition child, which is the case for plain start, end and
        /// intermediate events.
        /// </summary>
        private static string GetStepFlowElementSubType(StepDesignBase step)
        {
            if (step is Fennorix.Bpmn.Design.Events.CatchSignalIntermediateEvent ||
                step is Fennorix.Bpmn.Design.Events.ThrowSignalIntermediateEvent)
                return "signalEventDefinition";
            else if (step is Fennorix.Bpmn.Design.Events.TimerIntermediateEvent)
                return "timerEventDefinition";
            else if (step is Fennorix.Bpmn.Design.Events.TerminateEndEvent)
                return "terminateEventDefinition";
            else
                return null;
        }

        /// <summary>
        /// Returns the first connector flagged as default in connector order, or null when none is
        /// flagged.
        /// </summary>
        private static Connector GetDefaultConnector(StepDesignBase step)
        {
            foreach (var conn in step.Connectors)
            {
                if (conn.IsDefault)
                    return conn;
            }
            return null;
        }

        /// <summary>
        /// Returns the first connector carrying either the error or the timeout flag, or null when
        /// none does; GetFlowElements then adds no boundary event.
        /// </summary>
        private static Connector GetEventConnector(StepDesignBase step)
        {
            foreach (var conn in step.Connectors)
            {
                if (conn.IsError || conn.IsTimeOut)
                    return conn;
            }
            return null;
        }

        #endregion

        #region Import

        /// <summary>
        /// Reads the chosen process and its diagram into a template, which is returned wrapped as
        /// the only sub-package of a new package. Throws FunctionalException when the document has
        /// no process or no BPMNPlane. Steps are positioned first, then boundary events, defaults
        /// and connections are bound to connectors, and finally the steps are resized and saved.
        /// </summary>
        public static PackageMessage BpmnXmlToTemplate(XDocument doc)
        {
            // All XML id strings go through this single mapper, so a connection's sourceRef and
            // the matching element's id resolve to the same Guid throughout the import.
            IdMapper idMapper = new IdMapper();

            var definition = doc.Root;
            List<Category> categories = GetCategories(definition);

            // The pool is the first participant that carries a processRef; a document without a
            // collaboration has no pool.
            var poolElement = GetPoolElement(definition);
            var pooledGroups = GetGroupsInCollaboration(definition);

            // With a pool, the process is the one its processRef names; otherwise it is the first
            // process element in the document.
            var process = GetProcessElement(definition);
            if (process == null)
                throw new FunctionalException(Resources.NoProcessInDocument);

            // The template's id is taken from the process id, and its name falls back to "1.0"
            // when the process has no name.
            var template = new PackageMessage
            {
                PackageType = PackageType.Template,
                IsBpmn = true,
                Id = idMapper.GetId(process.Attribute("id").Value, true),
                Name = process.Attribute("name")?.Value ?? "1.0",
                Graph = new GraphMessage { Steps = new List<TemplateStepMessage>(), Connections = new List<TemplateStepConnectionMessage>() },
                Data = new List<TemplateDataMessage>(),
                Domains = new List<DataDomainMessage>(),
                Roles = new List<TemplateRoleMessage>(),
                EventHandlers = new List<EventHandlerMessage>(),
                Integrations = new List<IntegrationMessage>(),
                CustomForms = new List<CustomFormMessage>(),
                Worklets = new List<WorkletMessage>(),
                Validations = new List<ValidationMessage>(),
                Bots = new List<BotMessage>(),
                TemplateParameters = new List<TemplateParameterMessage>(),
                SubPackages = new List<PackageMessage>()
            };

            // The package gets a new id on each import; its name is taken from the process, then
            // from the pool, then from a resource string.
            var package = new PackageMessage
            {
                PackageType = PackageType.Package,
                IsBpmn = true,
                Id = Guid.NewGuid(),
            };

            if (process.Attribute("name") != null)
            {
                package.Name = process.Attribute("name").Value;
            }
            else if (poolElement != null && poolElement.Attribute("name") != null)
            {
                package.Name = poolElement.Attribute("name").Value;
            }
            else
            {
                package.Name = Resources.UnnamedBpmnProcess;
            }

            package.SubPackages = new List<PackageMessage>() { template };

            List<Lane> lanes = new List<Lane>();

            List<FlowElement> stepElements = new List<FlowElement>();
            List<FlowElement> nonStepElements = new List<FlowElement>();

            // Walks the direct children of the process in document order. Connections are recorded
            // before the steps they reference may have been read; they are matched by mapped id in
            // later passes. If several laneSets appear, only the last one is kept.
            foreach (var elem in process.Elements())
            {
                if (elem.Name == BpmnModelNS + "laneSet")
                {
                    lanes = GetLanes(elem);
                }
                else if (elem.Name == BpmnModelNS + "sequenceFlow")
                {
                    template.Graph.Connections.Add(GetConnection(elem, idMapper, false));
                }
                else if (elem.Name == BpmnModelNS + "association")
                {
                    template.Graph.Connections.Add(GetConnection(elem, idMapper, true));
                }
                else if (StepElementNames.Contains(elem.Name.LocalName))
                {
                    // Nested dataInputAssociation children of a step are turned into association
                    // connections, whose source is the association's first child element and whose
                    // target is the step.
                    var flowElement = GetStepFlowElement(elem, idMapper);
                    stepElements.Add(flowElement);

                    foreach (var association in GetArtifactsConnections(elem))
                    {
                        template.Graph.Connections.Add(GetConnection(association, idMapper, true));
                    }

                    if (flowElement.Step is Fennorix.Bpmn.Design.Activities.SubProcess)
                    {
                        //Create sub process elements recursive
                        ProcessSubProcessElementsRecursive(elem, flowElement, stepElements, nonStepElements, template.Graph.Connections, idMapper);
                    }
                    else if (flowElement.Step is Fennorix.Bpmn.Design.Artifacts.Group)
                    {
                        ProcessGroup(flowElement, categories);
                    }
                }
                else if (NonStepElementNames.Contains(elem.Name.LocalName))
                {
                    // Boundary events become non-step elements that later only set flags on their
                    // host's connectors.
                    nonStepElements.Add(GetNonStepFlowElement(elem));
                }
            }

            // Groups declared on the collaboration rather than in the process are imported as
            // top-level steps as well, and are appended after all process elements.
            foreach (XElement elem in pooledGroups)
            {
                var flowElement = GetStepFlowElement(elem, idMapper);
                stepElements.Add(flowElement);

                if (flowElement.Step is Fennorix.Bpmn.Design.Artifacts.Group)
                {
                    ProcessGroup(flowElement, categories);
                }
            }

            // Para procesos sin swimlines el laneset no se genera, pero el shape plane aparece
            if (poolElement != null && !lanes.Any())
            {
                // The pool then acts as the only lane. Its shape has no isHorizontal attribute, so
                // it becomes a single horizontal swimline.
                lanes.Add(new Lane(poolElement.Attribute("id").Value,
                                  poolElement.Attribute("name") != null ? poolElement.Attribute("name").Value : string.Empty));
            }

            var planeDiagram = GetDiagramPlaneElement(definition);
            if (planeDiagram == null)
                throw new FunctionalException(Resources.NoProcessDiagramInfo);

            // Every lane must have a BPMNShape in the plane, otherwise the lookup throws. The same
            // call also fills each lane's bounds, which GetLanesOrigin reads below.
            template.Graph.GraphicConfigurationXml = GetGraphGraphicConfiguration(lanes, planeDiagram);

            PointF origin;
            // The origin is subtracted from every shape and waypoint so that the imported drawing
            // starts near (0,0).
            if (poolElement != null)
            {
                // El pool tiene que determinar el origen del sistema de coordenadas
                origin = GetPoolOrigin(poolElement.Attribute("id").Value, planeDiagram);
            }
            else if (lanes.Count > 0)
            {
                // Si no hay pool puede haber lanes, las lanes determinan el origen del sistema de coordenaddas
                origin = GetLanesOrigin(lanes);
            }
            else
            {
                int x = 0;
                int y = 0;

                // Without pool or lanes, only negative shape coordinates move the origin. For
                // example, shapes at x=-40 and x=20 give origin x=-40, so they land at 0 and 60;
                // if every shape is at non-negative coordinates, the origin stays at (0,0).
                GetOriginCoordinates(planeDiagram, ref x, ref y);
                origin = new PointF(x, y);
            }

            // This first pass gives every step its exact diagram position and size and sets the
            // Expanded flag, because the connector lookups below measure against those bounds.
            ProcessStepsGraphicConfiguration(stepElements, planeDiagram, origin, false);

            // Guid.Empty starts the walk at the top level. It descends into every sub-process and
            // keeps a boundary event only when some connection leaves it.
            var elementsInDiagram = GetElementsInDiagram(stepElements.Union(nonStepElements).ToList(), Guid.Empty, template.Graph.Connections, idMapper);

            var stepElementsInDiagram = elementsInDiagram.FindAll(elem => StepElementNames.Contains(elem.ElementType));
            var nonStepElementsInDiagram = elementsInDiagram.FindAll(elem => NonStepElementNames.Contains(elem.ElementType));

            // Boundary events must be processed before connections. This pass moves each outgoing
            // connection from the event to its host, so ProcessConnections then finds the host and
            // snaps that end to the host's connector nearest the edge's start.
            ProcessBoundaryEvents(template.Graph.Connections, idMapper, stepElementsInDiagram, nonStepElementsInDiagram, planeDiagram, origin);

            ProcessDefaultConnections(stepElementsInDiagram, planeDiagram, origin);

            ProcessConnections(template.Graph.Connections, idMapper, stepElementsInDiagram, planeDiagram, origin);

            // The second pass applies minimum sizes and serializes each step's graphic
            // configuration again, after the connector flags and links set above.
            ProcessStepsGraphicConfiguration(stepElementsInDiagram, planeDiagram, origin, true);

            // The elements of collapsed sub-processes are processed again against the first
            // diagram plane without any origin shift.
            ProcessCollapsedSubProcessDiagrams(stepElements.Union(nonStepElements).ToList(), template.Graph.Connections, definition, idMapper);

            // Runs last, so each saved message carries the configuration produced after every
            // earlier pass has changed the steps.
            SaveSteps(template, stepElements);

            return package;
        }

        /// <summary>
        /// Keeps the smallest negative x and y among all BPMNShape bounds, with 0 as the ceiling.
        /// Every shape must have Bounds with x and y. Values are rounded to whole units first; for
        /// example, -12.7 becomes -13.
        /// </summary>
        private static void GetOriginCoordinates(XElement plane, ref int coordX, ref int coordY)
        {
            int minX = 0;
            int minY = 0;

            foreach (var shape in plane.Elements())
            {
                if (shape.Name == BpmnDiagramNS + "BPMNShape")
                {
                    XElement bounds = shape.Element(OmgDiagramCommonNS + "Bounds");

                    int shapeX = Convert.ToInt32(GlobalizationHelper.ParseSingle(bounds.Attribute("x").Value));
                    int shapeY = Convert.ToInt32(GlobalizationHelper.ParseSingle(bounds.Attribute("y").Value));

                    if (shapeX < 0 && shapeX < minX)
                    {
                        minX = shapeX;
                    }

                    if (shapeY < 0 && shapeY < minY)
                    {
                        minY = shapeY;
                    }
                }
            }

            coordX = minX;
            coordY = minY;
        }

        /// <summary>
        /// Turns each non-empty dataInputAssociation child into an unqualified element with id,
        /// name, sourceRef and targetRef attributes, in the shape GetConnection reads. The source
        /// is the value of the association's first child element and the target is the owning
        /// step's id.
        /// </summary>
        private static List<XElement> GetArtifactsConnections(XElement elem)
        {
            List<XElement> result = new List<XElement>();
            foreach (var e in elem.Elements())
            {
                if (e.Name == BpmnModelNS + "dataInputAssociation" && e.Elements().Count() > 0)
                {
                    var from = e.Elements().FirstOrDefault().Value.ToString();

                    var name = e.Attribute("name") != null ? e.Attribute("name").Value : "";

                    XElement artifactReference = new XElement("dataInputAssociation",
                                                                new XAttribute("id", e.Attribute("id").Value),
                                                                new XAttribute("name", name),
                                                                new XAttribute("sourceRef", from),
                                                                new XAttribute("targetRef", elem.Attribute("id").Value));

                    result.Add(artifactReference);
                }
            }

            return result;
        }

        /// <summary>
        /// On import, a group's description is restored from the value of the category its
        /// categoryValueRef names. Export makes the same link in reverse, from the description to
        /// the category value.
        /// </summary>
        private static void ProcessGroup(FlowElement flowElement, List<Category> categories)
        {
            var category = categories.Find(cat => cat.Id == flowElement.CategoryId);
            if (category != null)
            {
                flowElement.ExportMessage.Description = category.Value;
            }
        }

        /// <summary>
        /// For each collapsed sub-process, this repeats the positioning, boundary-event,
        /// default-flow and connection passes on its descendants. All sub-processes use the first
        /// diagram's plane with a zero origin, so their elements' coordinates are taken unshifted.
        /// </summary>
        private static void ProcessCollapsedSubProcessDiagrams(List<FlowElement> flowElements, List<TemplateStepConnectionMessage> connections, XElement definitions, IdMapper idMapper)
        {
            // Every sub-process was already imported with Expanded taken from its shape, so only
            // those marked not expanded are selected here.
            foreach (var subProcess in flowElements.Where(elem => elem.Step is Fennorix.Bpmn.Design.Activities.SubProcess && !(elem.Step as Fennorix.Bpmn.Design.Activities.SubProcess).Expanded).ToList())
            {
                XElement planeDiagram = GetDiagramPlaneElement(definitions);
                if (planeDiagram != null)
                {
                    // Starting the walk at the sub-process id gathers its children and everything
                    // nested below them.
                    List<FlowElement> elementsInDiagram = GetElementsInDiagram(flowElements, subProcess.ExportMessage.Id, connections, idMapper);

                    var stepElementsInDiagram = elementsInDiagram.FindAll(elem => StepElementNames.Contains(elem.ElementType));
                    var nonStepElementsInDiagram = elementsInDiagram.FindAll(elem => NonStepElementNames.Contains(elem.ElementType));

                    ProcessStepsGraphicConfiguration(stepElementsInDiagram, planeDiagram, PointF.Empty, false);

                    ProcessBoundaryEvents(connections, idMapper, stepElementsInDiagram, nonStepElementsInDiagram, planeDiagram, PointF.Empty);

                    ProcessDefaultConnections(stepElementsInDiagram, planeDiagram, PointF.Empty);

                    ProcessConnections(connections, idMapper, stepElementsInDiagram, planeDiagram, PointF.Empty);

                    ProcessStepsGraphicConfiguration(stepElementsInDiagram, planeDiagram, PointF.Empty, true);
                }
            }
        }

        /// <summary>
        /// attachedToRef is required and names the host step's XML id. A timer definition takes
        /// precedence over an error definition. The message starts empty, and callers set the
        /// parent id for events nested in sub-processes.
        /// </summary>
        private static FlowElement GetNonStepFlowElement(XElement element)
        {
            FlowElement flowElement = new FlowElement { ElementType = element.Name.LocalName, Id = element.Attribute("id").Value, AttachedTo = element.Attribute("attachedToRef").Value };

            if (element.Element(BpmnModelNS + "timerEventDefinition") != null)
            {
                flowElement.ElementSubType = "timerEventDefinition";
            }
            else if (element.Element(BpmnModelNS + "errorEventDefinition") != null)
            {
                flowElement.ElementSubType = "errorEventDefinition";
            }

            flowElement.ExportMessage = new TemplateStepMessage();

            return flowElement;
        }

        /// <summary>
        /// Collects the elements under parentId depth-first, following every sub-process whether or
        /// not it is expanded.
        /// </summary>
        private static List<FlowElement> GetElementsInDiagram(List<FlowElement> flowElements, Guid parentId, List<TemplateStepConnectionMessage> connections, IdMapper idMapper)
        {
            List<FlowElement> result = new List<FlowElement>();
            foreach (var element in flowElements.Where(elem => elem.ExportMessage.ParentTemplateStepId == parentId))
            {
                if (element.ElementType == "boundaryEvent")
                {
                    // A boundary event is kept only when some connection's source maps from its
                    // XML id; events with no outgoing flow mark no connector.
                    if (connections.Find(conn => conn.FromTemplateStepId == idMapper.GetId(element.Id, true)) != null)
                    {
                        result.Add(element);
                    }
                }
                else
                {
                    result.Add(element);

                    if (element.Step is Bpmn.Design.Activities.SubProcess)
                    {
                        result.AddRange(GetElementsInDiagram(flowElements, element.ExportMessage.Id, connections, idMapper));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a sub-process's children much as the top-level loop does. Each child's parent id
        /// is set to the sub-process, the child is added to the sub-process's inner shapes, and
        /// deeper sub-processes are followed recursively. Hidden entry and exit connections are
        /// then added between the sub-process and its start and end events.
        /// </summary>
        private static void ProcessSubProcessElementsRecursive(XElement subProcess, FlowElement parentFlowElement, List<FlowElement> stepElements,
                                                               List<FlowElement> nonStepElements, List<TemplateStepConnectionMessage> connections, IdMapper idMapper)
        {
            var steps = new List<FlowElement>();

            foreach (var elem in subProcess.Elements())
            {
                if (elem.Name == BpmnModelNS + "sequenceFlow")
                {
                    connections.Add(GetConnection(elem, idMapper, false));
                }
                else if (elem.Name == BpmnModelNS + "association")
                {
                    connections.Add(GetConnection(elem, idMapper, true));
                }
                else if (StepElementNames.Contains(elem.Name.LocalName))
                {
                    var flowElement = GetStepFlowElement(elem, idMapper);

                    // The parent id is what later filters, such as GetElementsInDiagram and
                    // export's per-parent passes, use to group the children under this
                    // sub-process.
                    flowElement.ExportMessage.ParentTemplateStepId = parentFlowElement.ExportMessage.Id;
                    steps.Add(flowElement);
                    stepElements.Add(flowElement);
                    (parentFlowElement.Step as Bpmn.Design.Activities.SubProcess).InnerShapes.Add(flowElement.Step);

                    foreach (var association in GetArtifactsConnections(elem))
                    {
                        connections.Add(GetConnection(association, idMapper, true));
                    }

                    if (flowElement.Step is Bpmn.Design.Activities.SubProcess)
                    {
                        ProcessSubProcessElementsRecursive(elem, flowElement, stepElements, nonStepElements, connections, idMapper);
                    }
                }
                else if (NonStepElementNames.Contains(elem.Name.LocalName))
                {
                    var flowElement = GetNonStepFlowElement(elem);
                    flowElement.ExportMessage.ParentTemplateStepId = parentFlowElement.ExportMessage.Id;
                    nonStepElements.Add(flowElement);
                }
            }

            // Connect the sub-process entry to its start event
            var startEvent = steps.Find(elem => elem.Step is Fennorix.Bpmn.Design.Events.StartEvent);
            // Find returns the first direct start event, so a sub-process with several start
            // events gets one entry connection, and one with none gets no entry.
            if (startEvent != null)
            {
                // Both ends use the "_EnterSubProcess" connector id, which export's edge and flow
                // filters skip. The connection has no BPMN edge, so ProcessConnections leaves it
                // as created.
                var entry = new TemplateStepConnectionMessage
                {
                    Id = Guid.NewGuid(),
                    FromTemplateStepId = parentFlowElement.ExportMessage.Id,
                    FromTemplateStepConnectorId = "_EnterSubProcess",
                    ToTemplateStepId = startEvent.ExportMessage.Id,
                    ToTemplateStepConnectorId = "_EnterSubProcess",
                    GraphicConfigurationXml = new Connection { Visible = false, IsInnerConnection = true }.GraphicConfiguration.OuterXml,
                };
                connections.Add(entry);
            }

            // Connect each end event to the sub-process exit
            foreach (var endEvent in steps.FindAll(elem => elem.Step is Fennorix.Bpmn.Design.Events.EndEvent))
            {
                // Each direct end event gets its own hidden exit connection back to the
                // sub-process, using "_ExitSubProcess" on both ends.
                var exitConn = new TemplateStepConnectionMessage
                {
                    Id = Guid.NewGuid(),
                    FromTemplateStepId = endEvent.ExportMessage.Id,
                    FromTemplateStepConnectorId = "_ExitSubProcess",
                    ToTemplateStepId = parentFlowElement.ExportMessage.Id,
                    ToTemplateStepConnectorId = "_ExitSubProcess",
                    GraphicConfigurationXml = new Connection { Visible = false, IsInnerConnection = true }.GraphicConfiguration.OuterXml,
                };
                connections.Add(exitConn);
            }
        }

        /// <summary>
        /// The minimum x and the minimum y are taken independently. For example, lanes at (100,50)
        /// and (300,40) give an origin of (100,40).
        /// </summary>
        private static PointF GetLanesOrigin(List<Lane> lanes)
        {
            float x = float.MaxValue;
            float y = float.MaxValue;
            foreach (var lane in lanes)
            {
                if (lane.X < x)
                    x = lane.X;

                if (lane.Y < y)
                    y = lane.Y;
            }

            return new PointF(x, y);
        }

        /// <summary>
        /// Stores each design step's configuration as XML on its message and appends the message to
        /// the template graph, in stepElements order. That order is the process elements in
        /// document order, with each sub-process's contents following it, and then the
        /// collaboration groups.
        /// </summary>
        private static void SaveSteps(PackageMessage version, List<FlowElement> flowElements)
        {
            foreach (var flowElement in flowElements)
            {
                flowElement.Step.SaveConfiguration();
                flowElement.ExportMessage.ConfigurationXml = SerializationUtility.ObjectToXmlString(flowElement.Step.Configuration);
                version.Graph.Steps.Add(flowElement.ExportMessage);
            }
        }

        /// <summary>
        /// Positions each step from its shape's Bounds, shifted by the origin and rounded to whole
        /// units. For example, x=250.6 with origin x=30 gives 221. When resizeToMin is set, the
        /// width and height are raised to the step's minimum size. Steps without a shape keep their
        /// defaults but still get their graphic configuration serialized.
        /// </summary>
        private static void ProcessStepsGraphicConfiguration(List<FlowElement> flowElements, XElement plane, PointF origin, bool resizeToMin)
        {
            foreach (var flowElement in flowElements)
            {
                // Every BPMNShape in the plane must carry a bpmnElement attribute, since the
                // lookup reads it from each shape it checks.
                var shape = plane.Elements(BpmnDiagramNS + "BPMNShape").FirstOrDefault(elem => elem.Attribute("bpmnElement").Value == flowElement.Id);
                if (shape != null)
                {
                    if (flowElement.Step is Fennorix.Bpmn.Design.Activities.SubProcess && shape.Attribute("isExpanded") != null)
                    {
                        (flowElement.Step as Fennorix.Bpmn.Design.Activities.SubProcess).Expanded = GlobalizationHelper.ParseBoolean(shape.Attribute("isExpanded").Value);
                    }

                    XElement bounds = shape.Element(OmgDiagramCommonNS + "Bounds");
                    var originX = origin.X;
                    var originY = origin.Y;
                    int shapeX = Convert.ToInt32(GlobalizationHelper.ParseSingle(bounds.Attribute("x").Value) - originX);
                    int shapeY = Convert.ToInt32(GlobalizationHelper.ParseSingle(bounds.Attribute("y").Value) - originY);
                    int shapeW = Convert.ToInt32(GlobalizationHelper.ParseSingle(bounds.Attribute("width").Value));
                    int shapeH = Convert.ToInt32(GlobalizationHelper.ParseSingle(bounds.Attribute("height").Value));

                    if (resizeToMin)
                    {
                        flowElement.Step.Width = Math.Max(shapeW, flowElement.Step.MinSize.Width);
                        flowElement.Step.Height = Math.Max(shapeH, flowElement.Step.MinSize.Height);
                    }
                    else
                    {
                        flowElement.Step.Width = shapeW;
                        flowElement.Step.Height = shapeH;
                    }

                    flowElement.Step.X = shapeX;
                    flowElement.Step.Y = shapeY;
                }

                flowElement.ExportMessage.GraphicConfigurationXml = flowElement.Step.GraphicConfiguration.OuterXml;
            }
        }

        /// <summary>
        /// For every connection that has a BPMNEdge, both ends are snapped to the nearest side
        /// connector and the inner waypoints become connection points. The name moves into the
        /// graphic configuration, and the two design connectors are linked. Connections without an
        /// edge, such as the hidden sub-process entries and exits, are left unchanged.
        /// </summary>
        private static void ProcessConnections(List<TemplateStepConnectionMessage> connections, IdMapper idMapper, List<FlowElement> flowElements, XElement plane, PointF origin)
        {
            foreach (TemplateStepConnectionMessage conn in connections)
            {
                var edge = plane.Elements(BpmnDiagramNS + "BPMNEdge").FirstOrDefault(elem => elem.Attribute("bpmnElement").Value == idMapper.GetId(conn.Id));

                if (edge != null)
                {
                    // Every matched edge needs at least one waypoint for First and Last to
                    // succeed; with a single waypoint, both ends are snapped to the same point.
                    var waypointStart = edge.Elements(OmgDiagramInterchangeNS + "waypoint").First();
                    var waypointEnd = edge.Elements(OmgDiagramInterchangeNS + "waypoint").Last();

                    var fromStep = flowElements.Find(elem => elem.Id == idMapper.GetId(conn.FromTemplateStepId));
                    var toStep = flowElements.Find(elem => elem.Id == idMapper.GetId(conn.ToTemplateStepId));

                    if (fromStep != null && toStep != null)
                    {
                        var displacement = origin;
                        conn.FromTemplateStepConnectorId = GetClosestConnector(fromStep.Step, waypointStart, displacement);
                        conn.ToTemplateStepConnectorId = GetClosestConnector(toStep.Step, waypointEnd, displacement);

                        var connection = new Connection() { LinePath = LinePathStyle.Single, Text = conn.Description, IsAssociation = conn.IsAssociation };

                        // Only edges with more than two waypoints become composite paths. The
                        // inner waypoints are added in order; for example, four waypoints
                        // contribute the second and third as connection points 0 and 1.
                        if (edge.Elements(OmgDiagramInterchangeNS + "waypoint").Count() > 2)
                        {
                            connection.LinePath = LinePathStyle.Composite;

                            for (int i = 1; i < edge.Elements(OmgDiagramInterchangeNS + "waypoint").Count() - 1; i++)
                            {
                                XElement p = edge.Elements(OmgDiagramInterchangeNS + "waypoint").ElementAt(i);
                                connection.AddConnectionPoint(new PointF { X = GlobalizationHelper.ParseSingle(p.Attribute("x").Value) - displacement.X,
                                                                           Y = GlobalizationHelper.ParseSingle(p.Attribute("y").Value) - displacement.Y }, i - 1);
                            }
                        }

                        conn.GraphicConfigurationXml = connection.GraphicConfiguration.OuterXml;
                        // The description is now stored as the Text of the connection's graphic
                        // configuration, so it is cleared on the message.
                        conn.Description = null;
                        fromStep.Step.Connectors[conn.FromTemplateStepConnectorId].ConnectTo(toStep.Step.Connectors[conn.ToTemplateStepConnectorId]);
                    }
                }
            }
        }

        /// <summary>
        /// For each step with a default attribute, finds the edge whose bpmnElement equals that raw
        /// id. The step's connector nearest to the edge's first waypoint is flagged as default, but
        /// only if that connector permits it; otherwise nothing changes.
        /// </summary>
        private static void ProcessDefaultConnections(List<FlowElement> flowElements, XElement plane, PointF origin)
        {
            foreach (var flowElement in flowElements)
            {
                if (!string.IsNullOrEmpty(flowElement.DefaultConnectionId))
                {
                    var defaultEdge = plane.Elements(BpmnDiagramNS + "BPMNEdge").FirstOrDefault(elem => elem.Attribute("bpmnElement").Value == flowElement.DefaultConnectionId);
                    if (defaultEdge != null)
                    {
                        // Default-flow waypoints inside an expanded sub-process use the same
                        // absolute frame, so only the origin shift applies.
                        var displacement = origin;

                        var waypointStart = defaultEdge.Elements(OmgDiagramInterchangeNS + "waypoint").First();
                        var direction = GetClosestConnector(flowElement.Step, waypointStart, displacement);

                        var defaultConnector = flowElement.Step.Connectors[direction];
                        if (defaultConnector.AllowDefault)
                        {
                            defaultConnector.IsDefault = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each boundary event's shape is required, and so is its host among the given step
        /// elements, or the lookups fail. The first connection leaving the event is moved to the
        /// host. The host connector nearest the event's top-left Bounds corner then gets the
        /// timeout or error flag, when the connector allows it.
        /// </summary>
        private static void ProcessBoundaryEvents(List<TemplateStepConnectionMessage> connections, IdMapper idMapper, List<FlowElement> stepElements, List<FlowElement> nonStepElements, XElement plane, PointF origin)
        {
            foreach (var element in nonStepElements)
            {
                if (element.ElementType == "boundaryEvent")
                {
                    var shape = plane.Elements(BpmnDiagramNS + "BPMNShape").First(elem => elem.Attribute("bpmnElement").Value == element.Id);
                    var from = stepElements.Find(elem => elem.Id == element.AttachedTo);
                    
                    var conn = connections.Find(elem => elem.FromTemplateStepId == idMapper.GetId(element.Id, true));

                    if (conn != null)
                    {
                        conn.FromTemplateStepId = from.ExportMessage.Id;
                    }

                    var bounds = shape.Element(OmgDiagramCommonNS + "Bounds");

                    var displacement = origin;
                    // The Bounds element is passed as the point, so its x and y attributes, the
                    // shape's top-left corner, decide which side of the host the event belongs to.
                    var direction = GetClosestConnector(from.Step, bounds, displacement);

                    var connector = from.Step.Connectors[direction];
                    if (element.ElementSubType == "timerEventDefinition" && connector.AllowTimeOut)
                    {
                        connector.IsTimeOut = true;
                    }
                    else if (element.ElementSubType == "errorEventDefinition" && connector.AllowError)
                    {
                        connector.IsError = true;
                    }
                }
            }
        }

        /// <summary>
        /// The pool shape's top-left corner becomes the origin; a pool without a shape gives (0,0).
        /// </summary>
        private static PointF GetPoolOrigin(string poolId, XElement plane)
        {
            var poolShapes = plane.Elements(BpmnDiagramNS + "BPMNShape").FirstOrDefault(elem => elem.Attribute("bpmnElement").Value == poolId);

            if (poolShapes != null)
            {
                var bounds = poolShapes.Element(OmgDiagramCommonNS + "Bounds");
                return new PointF { X = GlobalizationHelper.ParseSingle(bounds.Attribute("x").Value), Y = GlobalizationHelper.ParseSingle(bounds.Attribute("y").Value) };
            }

            return new PointF(0, 0);
        }

        /// <summary>
        /// Compares the given point, shifted by the displacement, with the midpoints of the step's
        /// four sides and returns the nearest connector's name. OrderBy is stable, so ties go to
        /// Left, Top, Right, Bottom in that order. For example, a step at (100,100) sized 80x40 has
        /// its Right midpoint at (180,120), so a point at (190,118) selects Right.
        /// </summary>
        private static string GetClosestConnector(StepDesignBase step, XElement pointElement, PointF displacement)
        {
            var point = new PointF
            {
                X = GlobalizationHelper.ParseSingle(pointElement.Attribute("x").Value) - displacement.X,
                Y = GlobalizationHelper.ParseSingle(pointElement.Attribute("y").Value) - displacement.Y
            };

            var connectorPoints = new List<ConnectorPoint>() {
                new ConnectorPoint(new PointF(step.X, step.Y + step.Height / 2), step.Connectors.GetConnector(ConnectorLocation.Left).Name),
                new ConnectorPoint(new PointF(step.X + step.Width / 2, step.Y), step.Connectors.GetConnector(ConnectorLocation.Top).Name),
                new ConnectorPoint(new PointF(step.X + step.Width, step.Y + step.Height / 2), step.Connectors.GetConnector(ConnectorLocation.Right).Name),
                new ConnectorPoint(new PointF(step.X + step.Width / 2, step.Y + step.Height), step.Connectors.GetConnector(ConnectorLocation.Bottom).Name) };

            var closestConnectors = from conn in connectorPoints
                                    orderby RectangularPainter.SquareDistance(conn.Point, point) ascending
                                    select conn.Name;

            return closestConnectors.First().ToString();
        }

        /// <summary>
        /// Fills each lane's bounds from its shape, then emits horizontal lanes sorted by Y, using
        /// their height, and vertical lanes sorted by X, using their width, as serialized
        /// swimlines. Sizes are rounded to whole units, and the lanes themselves keep the unrounded
        /// bounds.
        /// </summary>
        private static string GetGraphGraphicConfiguration(List<Lane> lanes, XElement plane)
        {
            foreach (var lane in lanes)
            {
                var shape = plane.Elements(BpmnDiagramNS + "BPMNShape").First(elem => elem.Attribute("bpmnElement").Value == lane.Id);
                var bounds = shape.Element(OmgDiagramCommonNS + "Bounds");

                if (shape.Attribute("isHorizontal") != null)
                {
                    lane.IsHorizontal = GlobalizationHelper.ParseBoolean(shape.Attribute("isHorizontal").Value);
                }
                else
                {
                    // Para procesos sin swimlines, en BPMN sólo me queda el pool shape que se trata como horizontal
                    lane.IsHorizontal = true;
                }

                lane.X = GlobalizationHelper.ParseSingle(bounds.Attribute("x").Value);
                lane.Y = GlobalizationHelper.ParseSingle(bounds.Attribute("y").Value);
                lane.Height = GlobalizationHelper.ParseSingle(bounds.Attribute("height").Value);
                lane.Width = GlobalizationHelper.ParseSingle(bounds.Attribute("width").Value);
            }

            var horizontalLanes = from lane in lanes where lane.IsHorizontal == true orderby lane.Y ascending select lane;
            var verticalLanes = from lane in lanes where lane.IsHorizontal == false orderby lane.X ascending select lane;

            var graphGraphicConfig = new GraphGraphicConfiguration();

            foreach (var lane in horizontalLanes)
            {
                var swimline = new SwimLine() { Text = lane.Name, Width = Convert.ToInt32(lane.Height) };
                graphGraphicConfig.HorizontalSwimLines.Add(swimline);
            }

            foreach (var lane in verticalLanes)
            {
                var swimline = new SwimLine() { Text = lane.Name, Width = Convert.ToInt32(lane.Width) };
                graphGraphicConfig.VerticalSwimLines.Add(swimline);
            }

            return SerializationUtility.ObjectToXmlString(graphGraphicConfig);
        }

        /// <summary>
        /// Only the first BPMNDiagram and its first BPMNPlane are used; null is returned when
        /// either is missing, and any further diagrams are ignored.
        /// </summary>
        private static XElement GetDiagramPlaneElement(XElement definitions)
        {
            var planeDiagram = definitions.Elements(BpmnDiagramNS + "BPMNDiagram").FirstOrDefault();

            XElement plane = null;

            if (planeDiagram != null)
            {
                plane = planeDiagram.Element(BpmnDiagramNS + "BPMNPlane");
            }

            return plane;
        }

        /// <summary>
        /// Reads id, sourceRef and targetRef as unqualified attributes, so it accepts both real
        /// flow elements and the synthetic association elements built by GetArtifactsConnections.
        /// The optional name becomes the connection description.
        /// </summary>
        private static TemplateStepConnectionMessage GetConnection(XElement sequenceFlow, IdMapper idMapper, bool isAssociation = false)
        {
            TemplateStepConnectionMessage connectionMsg = new TemplateStepConnectionMessage
            {
                Id = idMapper.GetId(sequenceFlow.Attribute("id").Value, true),
                FromTemplateStepId = idMapper.GetId(sequenceFlow.Attribute("sourceRef").Value, true),
                ToTemplateStepId = idMapper.GetId(sequenceFlow.Attribute("targetRef").Value, true),
            };

            if (sequenceFlow.Attribute("name") != null)
            {
                connectionMsg.Description = sequenceFlow.Attribute("name").Value;
            }

            connectionMsg.IsAssociation = isAssociation;

            return connectionMsg;
        }

        /// <summary>
        /// Maps a BPMN local name to a design step; several standard types map to one design type.
        /// The choice depends only on the local name, plus the event-definition children and the
        /// custom send-task attribute, so standard and custom-namespace elements with the same name
        /// map alike.
        /// </summary>
        private static StepDesignBase GetStepDesign(XName name, XElement element)
        {

            StepDesignBase stepDesign;

            switch (name.LocalName)
            {
                // Plain, manual, user and receive tasks all become user tasks, so they come back
                // from export as userTask.
                case "task":
                case "manualTask":
                case "userTask":
                case "receiveTask":
                    stepDesign = new Bpmn.Design.Activities.UserTask();
                    break;

                case "sendTask":
                    // A send task marked with type "mail" in the Fennorix namespace becomes a mail
                    // task. Any other send task becomes a notification.
                    if (element.Attribute(XName.Get("type", FennorixBpmnDiagramNS.NamespaceName))?.Value == "mail")
                    {
                        stepDesign = new Bpmn.Design.Activities.MailTask();
                    }
                    else
                    {
                        stepDesign = new Bpmn.Design.Activities.UserNotificationTask();
                    }
                    break;
                case "asyncServiceTask":
                    stepDesign = new Bpmn.Design.Activities.AsyncServiceTask();
                    break;

                case "userNotificationTask":
                    stepDesign = new Bpmn.Design.Activities.UserNotificationTask();
                    break;

                case "mailTask":
                    stepDesign = new Bpmn.Design.Activities.MailTask();
                    break;

                case "serviceTask":
                    stepDesign = new Bpmn.Design.Activities.ServiceTask();
                    break;

                case "scriptTask":
                    // New script tasks start with source code taken from a resource of the step
                    // design library.
                    stepDesign = new Bpmn.Design.Activities.ScriptTask();
                    ((stepDesign as Bpmn.Design.Activities.ScriptTask).Configuration as ScriptTaskConfiguration).Code = Fennorix.Steps.Design.Properties.Resources.CSSourceCode;
                    break;

                case "formulaTask":
                case "businessRuleTask":
                    stepDesign = new Bpmn.Design.Activities.FormulaTask();
                    break;

                // Transactions and ad-hoc sub-processes are imported as ordinary sub-processes.
                case "subProcess":
                case "transaction":
                case "adHocSubProcess":
                    stepDesign = new Bpmn.Design.Activities.SubProcess();
                    break;

                case "callActivity":
                    stepDesign = new Bpmn.Design.Activities.CallActivity();
                    break;

                case "startEvent":
                    stepDesign = new Bpmn.Design.Events.StartEvent();
                    break;

                case "endEvent":
                    // Only a terminate definition child changes the type; end events with any
                    // other definition become plain end events.
                    if (element.Element(BpmnModelNS + "terminateEventDefinition") != null)
                    {
                        stepDesign = new Bpmn.Design.Events.TerminateEndEvent();
                    }
                    else
                    {
                        stepDesign = new Bpmn.Design.Events.EndEvent();
                    }

                    break;

                case "intermediateCatchEvent":
                    // A timer definition is checked before a signal definition; catch events with
                    // any other definition become the generic intermediate event.
                    if (element.Element(BpmnModelNS + "timerEventDefinition") != null)
                    {
                        stepDesign = new Bpmn.Design.Events.TimerIntermediateEvent();
                    }
                    else if (element.Element(BpmnModelNS + "signalEventDefinition") != null)
                    {
                        stepDesign = new Bpmn.Design.Events.CatchSignalIntermediateEvent();
                    }
                    else
                    {
                        stepDesign = new Bpmn.Design.Events.IntermediateEvent();
                    }

                    break;

                case "intermediateThrowEvent":
                    if (element.Element(BpmnModelNS + "signalEventDefinition") != null)
                    {
                        stepDesign = new Bpmn.Design.Events.ThrowSignalIntermediateEvent();
                    }
                    else
                    {
                        stepDesign = new Bpmn.Design.Events.IntermediateEvent();
                    }

                    break;

                // Complex and event-based gateways have no separate design type and come back as
                // exclusive gateways.
                case "exclusiveGateway":
                case "complexGateway":
                case "eventBasedGateway":
                    stepDesign = new Bpmn.Design.Gateways.ExclusiveGateway();
                    break;

                case "inclusiveGateway":
                    stepDesign = new Bpmn.Design.Gateways.InclusiveGateway();
                    break;

                case "parallelGateway":
                    stepDesign = new Bpmn.Design.Gateways.ParallelGateway();
                    break;

                case "group":
                    stepDesign = new Bpmn.Design.Artifacts.Group();
                    break;

                case "dataObjectReference":
                    stepDesign = new Bpmn.Design.Artifacts.DataObjectReference();
                    break;

                case "dataStoreReference":
                    stepDesign = new Bpmn.Design.Artifacts.DataStoreReference();
                    break;

                case "textAnnotation":
                    stepDesign = new Bpmn.Design.Artifacts.TextAnnotation();
                    // The annotation's text becomes the step name, which GetStepFlowElement then
                    // uses when the element has no name attribute.
                    XElement text = element.Element(BpmnModelNS + "text");
                    if (text != null)
                        stepDesign.Name = text.Value;
                    break;

                // Any local name not listed above gets the generic intermediate event.
                default:
                    stepDesign = new Bpmn.Design.Events.IntermediateEvent();
                    break;
            };

            return stepDesign;
        }

        /// <summary>
        /// Keeps the raw XML id as the FlowElement Id, which the diagram lookups compare against
        /// bpmnElement values, and keeps the mapped Guid as the message id. The default and
        /// categoryValueRef values are kept raw for the later default-flow and group passes.
        /// </summary>
        private static FlowElement GetStepFlowElement(XElement flowElement, IdMapper idMapper)
        {
            FlowElement result = new FlowElement { Id = flowElement.Attribute("id").Value, ElementType = flowElement.Name.LocalName };
            if (flowElement.Attribute("name") != null)
            {
                result.Name = flowElement.Attribute("name").Value;
            }

            // The message takes the element's name; when the element has none, the design step's
            // own Name is used instead.
            result.ExportMessage = new TemplateStepMessage { Id = idMapper.GetId(result.Id, true), Name = result.Name };

            result.Step = GetStepDesign(flowElement.Name, flowElement);
            if (string.IsNullOrEmpty(result.ExportMessage.Name))
            {
                result.ExportMessage.Name = result.Step.Name;
            }

            // Throws if the design type lacks a FennorixStepAttribute or its step key is not a guid.
            result.ExportMessage.TemplateStepClassId = new Guid(((result.Step.GetType().GetCustomAttributes(typeof(FennorixStepAttribute), true)[0] as FennorixStepAttribute).StepKey));
            // Responses are generated from the freshly built design step, because the imported XML
            // carries no responses of its own.
            result.ExportMessage.ResponsesXml = StepsManager.GetResponsesXml(result.Step).OuterXml;

            if (flowElement.Attribute("default") != null)
            {
                result.DefaultConnectionId = flowElement.Attribute("default").Value;
            }

            if (flowElement.Attribute("categoryValueRef") != null)
            {
                result.CategoryId = flowElement.Attribute("categoryValueRef").Value;
            }

            return result;
        }

        /// <summary>
        /// Only the first collaboration is inspected, and only its first participant that has a
        /// processRef; any other participants are ignored.
        /// </summary>
        private static XElement GetPoolElement(XElement definitions)
        {
            var collaboration = definitions.Element(BpmnModelNS + "collaboration");
            XElement pool = null;

            if (collaboration != null)
            {
                pool = collaboration.Elements(BpmnModelNS + "participant").FirstOrDefault(elem => elem.Attribute("processRef") != null);
            }

            return pool;
        }

        /// <summary>
        /// Returns an empty list rather than null when there is no collaboration, so the caller can
        /// always iterate it.
        /// </summary>
        private static List<XElement> GetGroupsInCollaboration(XElement definitions)
        {
            var collaboration = definitions.Element(BpmnModelNS + "collaboration");
            List<XElement> groups = null;

            if (collaboration != null)
            {
                groups = collaboration.Elements(BpmnModelNS + "group").ToList();
            }

            return groups ?? new List<XElement>();
        }

        /// <summary>
        /// When a pool exists, its processRef must match some process id, or First throws.
        /// </summary>
        private static XElement GetProcessElement(XElement definition)
        {
            var poolElement = GetPoolElement(definition);
            XElement process;
            if (poolElement != null)
            {
                var processId = poolElement.Attribute("processRef").Value;
                process = definition.Elements(BpmnModelNS + "process").First(elem => elem.Attribute("id").Value == processId);
            }
            else
            {
                process = definition.Element(BpmnModelNS + "process");
            }

            return process;
        }

        /// <summary>
        /// Every category must contain a categoryValue with an id. Only the first categoryValue of
        /// each category is read, and a missing value attribute gives an empty string.
        /// </summary>
        private static List<Category> GetCategories(XElement definition)
        {
            return definition.Elements(BpmnModelNS + "category").Select(elem => elem.Element(BpmnModelNS + "categoryValue"))
                             .Select(elem => new Category(elem.Attribute("id").Value, elem.Attribute("value") != null ? elem.Attribute("value").Value : "")).ToList();
        }

        /// <summary>
        /// Only the ids and names of direct lane children are read here; each lane's geometry is
        /// filled later by GetGraphGraphicConfiguration from its shape.
        /// </summary>
        private static List<Lane> GetLanes(XElement laneSet)
        {
            var result = new List<Lane>();
            foreach (var lane in laneSet.Elements(BpmnModelNS + "lane"))
            {
                result.Add(new Lane(lane.Attribute("id").Value, lane.Attribute("name") != null ? lane.Attribute("name").Value : string.Empty));
            }

            return result;
        }

        #endregion
    }
}
