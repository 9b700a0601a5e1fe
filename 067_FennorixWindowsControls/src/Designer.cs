/*
 * Wraps a GraphControl canvas in a user control and ties it to a toolbox, property grid, mini map
 * and error list that are passed to Initialize. Members that use those parts rely on Initialize
 * having run. Editing, zoom, printing and history members forward straight to the canvas, and some
 * canvas events are raised again with the designer as sender. Template versions are turned into
 * shapes on the canvas and back again, with optional validation that stores its outcome in Valid
 * and ValidationErrors for LoadErrorList to show. A container's content is edited by loading its
 * inner shapes with LoadInnerSteps and writing them back with UpdateContainerContent, and
 * FlowToGraph colours and counts steps from a run's flow records.
 */
namespace Fennorix.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using Fennorix.BusinessLayer.Messages.Flows;
    using Fennorix.BusinessLayer.Messages.Templates;
    using Fennorix.Bpmn.Design.Activities;
    using Fennorix.Bpmn.Design.Events;
    using Fennorix.Steps.Design;
    using Fennorix.Steps.Design.Forms;
    using Fennorix.Windows.Controls.GraphDesign;
    using Fennorix.Windows.Controls.GraphDesign.UndoRedoActions;
    using Qframework.Common;
    using Qframework.Common.Exceptions;
    using Qframework.Common.Forms;
    using Qframework.Common.Forms.PropertyGridUtilities;
    using Fennorix.Windows.Controls.GraphDesign.Configuration;
    using Fennorix.Windows.Controls.GraphDesign.Interfaces;
    using Fennorix.Windows.Controls.GraphDesign.Printing;
    using Fennorix.Windows.Controls.GraphDesign.UI;

    /// <summary>
    /// Holds one canvas, created in InitializeComponent; every other part it works with is supplied
    /// from outside through Initialize or MiniMap.
    /// </summary>
    public class Designer : UserControl
    {
        private PropertyGridControl _propertyGrid;
        private Toolbox _stepsToolbox;
        private Stamper _miniMap;
        private ErrorList _errorList;
        /// <summary>
        /// Kept beside the canvas's own WorkletMode. TemplateToGraph, ShapeListToGraph and
        /// LoadInnerSteps write only this field, while the WorkletMode property sets both.
        /// </summary>
        private bool _workletMode;
        private bool _showHandledEventsImage;
        private Guid _workletId;
        /// <summary>
        /// Handlers for events that this control raises itself; each stays null until someone
        /// subscribes, and the raising code checks for that.
        /// </summary>
        private EventHandler<EventArgs<bool>> _copyCutEnabled;
        private EventHandler<EventArgs<bool>> _deleteEnabled;
        private EventHandler<SelectingInnerShapeEventArgs> _selectingInnerShape;
        /// <summary>
        /// Written by ValidateGraph, or by any caller through Valid.
        /// </summary>
        private bool _valid;
        private List<ValidationResult> _validationErrors;
        private bool _isBpmn;
        private IContainer components;
        private GraphControl _graphControl;

        public Designer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscriptions pass straight through to the canvas, so handlers receive the canvas, not
        /// the designer, as sender.
        /// </summary>
        public event EventHandler<EventArgs<float>> ZoomChanged
        {
            add { _graphControl.ZoomChanged += value; }
            remove { _graphControl.ZoomChanged -= value; }
        }

        public event EventHandler<EventArgs<IShapeContainer>> EditingInnerShapes
        {
            add { _graphControl.EditingInnerShapes += value; }
            remove { _graphControl.EditingInnerShapes -= value; }
        }

        public event EventHandler CopyShape
        {
            add { _graphControl.CopyShape += value; }
            remove { _graphControl.CopyShape -= value; }
        }

        public event EventHandler<DeletingShapesEventArgs> DeletingShapes
        {
            add { _graphControl.DeletingShapes += value; }
            remove { _graphControl.DeletingShapes -= value; }
        }

        /// <summary>
        /// Kept on this control and raised from the canvas's own CopyCutEnabled handler with the
        /// designer as sender; that relay is only subscribed once Initialize runs.
        /// </summary>
        public event EventHandler<EventArgs<bool>> CopyCutEnabled
        {
            add { _copyCutEnabled += value; }
            remove { _copyCutEnabled -= value; }
        }

        public event EventHandler<EventArgs<bool>> DeleteEnabled
        {
            add { _deleteEnabled += value; }
            remove { _deleteEnabled -= value; }
        }

        public event EventHandler<SelectingInnerShapeEventArgs> SelectingInnerShape
        {
            add { _selectingInnerShape += value; }
            remove { _selectingInnerShape -= value; }
        }

        /// <summary>
        /// Connects the outside parts and subscribes to canvas events; Uninitialize later detaches
        /// the property grid and toolbox handlers. It switches the context menu on, which
        /// InitializeComponent leaves off. The ItemSelectionChanged subscription binds to the
        /// ListBoxItem overload of _propertyGrid_ItemSelectionChanged, the one whose signature
        /// matches that event.
        /// </summary>
        public void Initialize(Toolbox toolbox, PropertyGridControl propGridControl, Stamper miniMap, ErrorList errorList)
        {
            _stepsToolbox = toolbox;
            _propertyGrid = propGridControl;
            _propertyGrid.ItemSelectionChanged += _propertyGrid_ItemSelectionChanged;
            _errorList = errorList;
            this._graphControl.DefaultConnectionEnd = GraphDesign.ConnectionEnd.OutputAnchor;
            this._graphControl.EnableContextMenu = true;
            _graphControl.ShowStepsScopeForm += _graphControl_ShowStepsScopeForm;
            _graphControl.ShapeAdded += _graphControl_ShapeAdded;
            _graphControl.ShapeRemoved += _graphControl_ShapeRemoved;
            _graphControl.ShapePropertyChanged += _graphControl_ShapePropertyChanged;
            _graphControl.CopyCutEnabled += _graphControl_CopyCutEnabled;
            _graphControl.DeleteEnabled += _graphControl_DeleteEnabled;
            _graphControl.Painting += _graphControl_Painting;
            _graphControl.ShapesCopyPasted += _graphControl_ShapesCopyPasted;
            // Assigned through the property so the mini map is pointed at this canvas and takes
            // its back colour; a null map is ignored.
            this.MiniMap = miniMap;
        }

        /// <summary>
        /// Hands the event's GuidCopyManager to each pasted step so it can change its step
        /// configuration IDs; pasted shapes that are not steps are left as they are.
        /// </summary>
        private void _graphControl_ShapesCopyPasted(object sender, ShapesCopyPastedEventArgs e)
        {
            foreach (Shape item in e.Shapes)
            {
                if (item is StepDesignBase)
                {
                    ((StepDesignBase)item).ChangeStepConfigurationIds(e.GuidCopyManager);
                }
            }
        }

        /// <summary>
        /// Draws the handled events image at (10, 10) on every canvas paint while
        /// ShowHandledEventsImage is on.
        /// </summary>
        private void _graphControl_Painting(object sender, PaintEventArgs e)
        {
            if (_showHandledEventsImage)
            {
                e.Graphics.DrawImage(Resources.handledevents, new Point(10, 10));
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowHandledEventsImage
        {
            get { return _showHandledEventsImage; }
            set
            {
                // Only a real change repaints, and only the 50 by 50 corner that holds the image
                // drawn at (10, 10).
                if (value != _showHandledEventsImage)
                {
                    _showHandledEventsImage = value;
                    _graphControl.Invalidate(new Rectangle(new Point(0, 0), new Size(50, 50)));
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<ValidationResult> ValidationErrors
        {
            get { return _validationErrors; }
            set { _validationErrors = value; }
        }

        /// <summary>
        /// Has the PrintPage handler signature, so it can be attached to a PrintDocument; the
        /// canvas draws the page.
        /// </summary>
        public void PrintCanvas(object sender, PrintPageEventArgs e)
        {
            _graphControl.PrintCanvas(sender, e);
        }

        public void SaveImage(string path)
        {
            _graphControl.SaveImage(path);
        }

        public Bitmap GenerateGraphImage()
        {
            // The generated bitmap always gets a white background.
            return _graphControl.GenerateGraphImage(Color.White);
        }

        public void ClearGraph()
        {
            _graphControl.Clear();
        }

        public bool SnapToGrid
        {
            get { return _graphControl.SnapToGrid; }
            set { _graphControl.SnapToGrid = value; }
        }

        public float Zoom
        {
            get { return _graphControl.Zoom; }
            set { _graphControl.Zoom = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stamper MiniMap
        {
            get { return _miniMap; }
            set
            {
                // A null value leaves the current map and its settings in place.
                if (value != null)
                {
                    _miniMap = value;
                    this._miniMap.GraphControl = this._graphControl;
                    this._miniMap.BackColor = this._graphControl.BackColor;
                }
            }
        }

        public bool ReadOnly
        {
            get { return _graphControl.ReadOnly; }
            set
            {
                _graphControl.ReadOnly = value;
                // The property grid is null before Initialize; the canvas is switched either way.
                if (_propertyGrid != null)
                {
                    _propertyGrid.SetReadOnly(value);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsPasteEnabled
        {
            get { return _graphControl.IsPasteEnabled; }
        }

        public void Undo()
        {
            _graphControl.Undo();
        }

        public void Redo()
        {
            _graphControl.Redo();
        }

        public void Copy()
        {
            _graphControl.Copy();
        }

        public void Paste()
        {
            _graphControl.Paste();
        }

        public void Cut()
        {
            _graphControl.Cut();
        }

        public void Delete()
        {
            _graphControl.Delete();
        }

        public void SelectAll()
        {
            _graphControl.SelectAll();
        }

        /// <summary>
        /// Selects a step by ID and centres the canvas on it. When the step is not among the
        /// canvas's shapes, the nearest ancestor that is gets selected instead, and
        /// SelectingInnerShape is raised with that container and the step ID. An unknown ID, or a
        /// shape that is not a step, does nothing, because GetStep returns null.
        /// </summary>
        public void SelectStep(Guid stepId)
        {
            StepDesignBase step = GetStep(stepId);
            if (step != null)
            {
                if (IsShapePresent(step))
                {
                    SelectShape(step);
                }
                else
                {
                    IShapeContainer container = FindShapeContainer(step);
                    Shape stepContainer = (Shape)container;
                    SelectShape(stepContainer);
                    if (_selectingInnerShape != null)
                    {
                        _selectingInnerShape(this, new SelectingInnerShapeEventArgs(container, stepId));
                    }
                }
            }
        }

        private void SelectShape(Shape shape)
        {
            // Clears any existing selection first so the shape ends up selected on its own.
            _graphControl.Deselect();
            _graphControl.SelectShape(shape, true);
            _graphControl.CenterOnShape(shape);
        }

        private bool IsShapePresent(Shape shape)
        {
            return _graphControl.Abstract.Shapes.Contains(shape);
        }

        /// <summary>
        /// Walks up parent links until the parent is a shape on the canvas and returns that parent.
        /// Example: step S sits in group G inside container C, and only C is on the canvas; S's
        /// parent G is not there, so the walk moves to G, whose parent C is, and C is returned.
        /// </summary>
        private IShapeContainer FindShapeContainer(Shape shape)
        {
            while (shape.ParentShape != null && !this.IsShapePresent((Shape)shape.ParentShape))
            {
                shape = (Shape)shape.ParentShape;
            }

            return shape.ParentShape;
        }

        /// <summary>
        /// Shows one shape's property bag when the canvas asks for its properties; wired to
        /// ShowItemProperties in InitializeComponent.
        /// </summary>
        private void _propertyGrid_ItemSelectionChanged(object sender, EventArgs<PropertyBag> e)
        {
            _propertyGrid.SetSelectedObject(e.Value);
        }

        /// <summary>
        /// Same for a multiple selection, wired to ShowItemsProperties.
        /// </summary>
        private void _propertyGrid_MultipleItemSelectionChanged(object sender, EventArgs<PropertyBag[]> e)
        {
            _propertyGrid.SetSelectedObjects(e.Value);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UndoRedoHistory History
        {
            get { return _graphControl.History; }
        }

        /// <summary>
        /// Starts history recording on each shape before the scope form can change them; EndHistory
        /// closes it for the shapes passed in.
        /// </summary>
        private void StartHistory(ShapeCollection shapes)
        {
            foreach (StepDesignBase shape in shapes)
            {
                shape.StartHistory();
            }
        }

        private void EndHistory(ShapeCollection shapes)
        {
            foreach (StepDesignBase shape in shapes)
            {
                shape.EndHistory();
            }
        }

        /// <summary>
        /// History is started on all shapes, but it is ended only on the shapes the form reports as
        /// changed, and only when the form closes with OK; on any other result EndHistory is not
        /// called.
        /// </summary>
        private void _graphControl_ShowStepsScopeForm(object sender, EventArgs e)
        {
            this.StartHistory(_graphControl.Abstract.Shapes);
            FrmStepsScope frmStepsScope = new FrmStepsScope(_graphControl);
            if (frmStepsScope.ShowDialog() == DialogResult.OK)
            {
                this.EndHistory(frmStepsScope.ChangedShapes);
            }
        }

        /// <summary>
        /// This and the next two handlers keep the property grid's item list in step with the
        /// shapes on the canvas.
        /// </summary>
        private void _graphControl_ShapePropertyChanged(object sender, EventArgs<Shape> e)
        {
            _propertyGrid.ItemPropertyChanged(e.Value);
        }

        private void _graphControl_ShapeAdded(object sender, EventArgs<Shape> e)
        {
            _propertyGrid.AddItemToList(e.Value);
        }

        private void _graphControl_ShapeRemoved(object sender, EventArgs<Shape> e)
        {
            _propertyGrid.RemoveItemFromList(e.Value);
        }

        /// <summary>
        /// Works in the other direction: picking a shape in the property grid's list selects it
        /// alone on the canvas and centres on it. Null arguments and items whose value is not a
        /// Shape are ignored.
        /// </summary>
        private void _propertyGrid_ItemSelectionChanged(object sender, EventArgs<ListBoxItem> e)
        {
            if (e != null && e.Value != null)
            {
                if (e.Value.Value is Shape)
                {
                    Shape shape = e.Value.Value as Shape;
                    _graphControl.Deselect();
                    _graphControl.SelectShape(shape, true);
                    _graphControl.CenterOnShape(shape);
                }
            }
        }

        /// <summary>
        /// Raised again with the designer as sender; the same holds for DeleteEnabled below.
        /// </summary>
        private void _graphControl_CopyCutEnabled(object sender, EventArgs<bool> e)
        {
            if (_copyCutEnabled != null)
            {
                _copyCutEnabled(this, e);
            }
        }

        private void _graphControl_DeleteEnabled(object sender, EventArgs<bool> e)
        {
            if (_deleteEnabled != null)
            {
                _deleteEnabled(this, e);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ReadOnlyGraphStructure
        {
            get { return _graphControl.ReadOnlyGraphStructure; }
            set { _graphControl.ReadOnlyGraphStructure = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool WorkletMode
        {
            get { return _workletMode; }
            set
            {
                // Both copies are updated here, unlike the direct field writes in the loading
                // methods.
                _workletMode = value;
                _graphControl.WorkletMode = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid WorkletId
        {
            get { return _workletId; }
            set
            {
                _workletId = value;
                _graphControl.WorkletId = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBpmn
        {
            get { return _isBpmn; }
            set { _isBpmn = value; }
        }

        /// <summary>
        /// Builds a rootObject element that holds a Steps element. The template's serialized XML
        /// goes in as element text through WriteElementString, so its markup is escaped rather than
        /// nested as child elements. Validation, when asked for, only updates Valid and
        /// ValidationErrors, and the XML is produced either way.
        /// </summary>
        public string GraphToXml(bool performValidation)
        {
            StringBuilder sb = new StringBuilder();

            XmlWriterSettings settings = XmlHelper.GetWriterSettings();

            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                writer.WriteStartElement("rootObject");
                writer.WriteElementString("Steps", SerializationUtility.ObjectToXml(GraphToTemplate(performValidation)).InnerXml);
                writer.WriteEndElement();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Validation does not stop the build: ValidateGraph's return value is not used here, so
        /// callers check Valid afterwards. StepsManager writes the canvas steps into the version,
        /// and the canvas's graphic configuration is stored as XML beside them.
        /// </summary>
        public TemplateVersionRequestResponse GraphToTemplate(bool performValidation)
        {
            if (performValidation)
            {
                ValidateGraph();
            }

            TemplateVersionRequestResponse version = new TemplateVersionRequestResponse();
            ShapesToVersion(version);
            version.GraphicConfigurationXml = SerializationUtility.ObjectToXml(_graphControl.GraphicConfiguration);

            return version;
        }

        public void UpdateContainerContent(IShapeContainer stepContainer, bool performValidation)
        {
            if (performValidation)
            {
                ValidateGraph();
            }

            // Replaces the container's inner shapes with the shapes now on the canvas and points
            // each one's parent at the container. It is the write-back half of LoadInnerSteps.
            stepContainer.InnerShapes.Clear();
            foreach (StepDesignBase step in _graphControl.Abstract.Shapes)
            {
                step.ParentShape = stepContainer;
                stepContainer.InnerShapes.Add(step);
            }

            stepContainer.SetContentUpdated();
            // Only the last child node of the serialized configuration is kept, as outer XML;
            // LoadInnerSteps reads this string back with XmlToObject.
            var config = SerializationUtility.ObjectToXml(_graphControl.GraphicConfiguration).LastChild.OuterXml;
            stepContainer.InnerGraphicConfigXml = config;
        }

        /// <summary>
        /// Collects each step's own failed validation and then checks the start and end steps. More
        /// than one start step adds only the message about the extra start, even with no end step,
        /// because the checks form an else-if chain; zero starts or no end adds the general
        /// message. Example: two StepInitial steps and no end give startStepCount 2, so one message
        /// about the extra start is added and the missing end is not reported.
        /// </summary>
        public bool ValidateGraph()
        {
            List<ValidationResult> errorList = new List<ValidationResult>();
            int startStepCount = 0;
            bool hasEndStep = false;
            foreach (StepDesignBase step in _graphControl.Abstract.Shapes)
            {
                ValidationResult validationResult = step.ValidateNode();
                if (!validationResult.IsValid)
                {
                    errorList.Add(validationResult);
                }

                // BPMN start events and both kinds of initial step count as starts.
                if (step is StartEvent || step is StepInitial || step is StepInitialWorklet)
                {
                    startStepCount++;
                }

                // A single end-type step of any of these four kinds is enough.
                hasEndStep = hasEndStep || step is EndEvent || step is TerminateEndEvent || step is StepEnd || step is StepEndWorklet;
            }

            if (startStepCount > 1)
            {
                errorList.Add(new ValidationResult(Fennorix.Steps.Design.Properties.Resources.OnlyOneStartStepIsRequired));
            }
            else if (startStepCount < 1 || !hasEndStep)
            {
                errorList.Add(new ValidationResult(Fennorix.Steps.Design.Properties.Resources.StepGraphValidationMessage));
            }

            // The outcome is stored on the control so LoadErrorList can show it later.
            this.Valid = errorList.Count == 0;
            this.ValidationErrors = errorList;

            return this.Valid;
        }

        /// <summary>
        /// Creates one instance of each step class to register its summary and its type; classes
        /// whose type cannot be resolved are skipped without error. Any exception in the loop,
        /// including one thrown by a constructor, is wrapped in a TechnicalException, and summaries
        /// added before it stay registered.
        /// </summary>
        public void LoadStepsClasses(List<BusinessLayer.Messages.Templates.TemplateStepClassResponse.TemplateClass> stepClasses)
        {
            try
            {
                foreach (BusinessLayer.Messages.Templates.TemplateStepClassResponse.TemplateClass stepClass in stepClasses)
                {
                    Type stepType = Type.GetType(stepClass.DesignTypeName + ", " + stepClass.AssemblyName);
                    if (stepType != null)
                    {
                        object instance = Activator.CreateInstance(stepType);
                        // Worklet steps are not listed from classes; LoadStepsWorklets adds one
                        // summary per worklet instead.
                        if (!(instance is StepWorklet))
                        {
                            // && binds tighter than ||, so this reads: worklet mode and not
                            // StepInitial, StepEnd or TerminateEndEvent, or normal mode and not
                            // StepInitialWorklet or StepEndWorklet. Example: in worklet mode a
                            // StepEnd is hidden and a StepEndWorklet shown, and outside worklet
                            // mode it is the other way round.
                            var visible = WorkletMode && !(instance is StepInitial || instance is StepEnd || instance is TerminateEndEvent) || (!WorkletMode && (!(instance is StepInitialWorklet) && !(instance is StepEndWorklet)));
                            _graphControl.AddStepSummary(instance, visible);
                            StepsManager.AddStepType(stepType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.StepsLoadingUnhandledMessage, ex);
            }
        }

        /// <summary>
        /// Adds nothing for BPMN graphs. Each worklet becomes a StepWorklet summary that takes the
        /// worklet's name and description, is filed under the Other category and is keyed by the
        /// worklet's ID, which also serves as its initialization data.
        /// </summary>
        public void LoadStepsWorklets(List<WorkletMessage> worklets)
        {
            try
            {
                if (!IsBpmn)
                {
                    foreach (WorkletMessage worklet in worklets)
                    {
                        var instance = new StepWorklet {Name = worklet.Name};
                        var summary = instance.GetStepSummary();
                        summary.ShapeName = worklet.Name;
                        summary.Description = worklet.Description;
                        summary.ShapeCategory = GetOtherCategory();
                        summary.ShapeKey = worklet.Id.ToString();
                        summary.InitializationData = worklet.Id;
                        _graphControl.StepSummaries.Add(worklet.Id, summary);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.WorkletLoadingUnhandledMessage, ex);
            }
        }

        /// <summary>
        /// Hands the canvas to the error list and shows the results stored by the last
        /// ValidateGraph call.
        /// </summary>
        public void LoadErrorList()
        {
            _errorList.Graph = this._graphControl;
            _errorList.ShowValidationResults(this.ValidationErrors);
        }

        /// <summary>
        /// Localised name of the Other category: LoadStepsWorklets files worklets under it, and
        /// LoadStepsInToolbox compares against it.
        /// </summary>
        private string GetOtherCategory()
        {
            return Resources.Other;
        }

        /// <summary>
        /// Shapes are loaded only when no worklet map is given.
        /// </summary>
        public ShapeCollection GetShapeList(TemplateVersionRequestResponse version, Dictionary<Guid, WorkletMessage> worklets)
        {
            return this.GetShapeList(version, worklets, worklets == null);
        }

        public ShapeCollection GetShapeList(TemplateVersionRequestResponse version, Dictionary<Guid, WorkletMessage> worklets, bool loadShapes)
        {
            return StepsManager.GetShapeList(version, _graphControl, worklets, loadShapes, false);
        }

        public void TemplateToGraph(TemplateVersionRequestResponse version)
        {
            this.TemplateToGraph(version, null);
        }

        /// <summary>
        /// Rebuilds the canvas from a template version: clears it, applies the stored graphic
        /// configuration when it has text, then initializes and adds the shapes. Any failure is
        /// wrapped in a TechnicalException, and the earlier canvas content is not restored.
        /// </summary>
        public void TemplateToGraph(TemplateVersionRequestResponse version, Dictionary<Guid, WorkletMessage> worklets)
        {
            try
            {
                // Sets only the field; the canvas's WorkletMode is left as it was.
                this._workletMode = false;
                ClearGraph();
                // A missing configuration, or one with empty text, is not applied.
                if (version.GraphicConfigurationXml != null && !string.IsNullOrEmpty(version.GraphicConfigurationXml.InnerText))
                {
                    _graphControl.GraphicConfiguration = (GraphGraphicConfiguration)SerializationUtility.XmlToObject(version.GraphicConfigurationXml, typeof(GraphGraphicConfiguration));
                }

                ShapeCollection shapeList = GetShapeList(version, worklets, true);
                shapeList.InitShapes(_graphControl, false);
                _graphControl.Abstract.Shapes.AddRange(shapeList);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.GraphLoadingUnhandledMessage, ex);
            }
        }

        /// <summary>
        /// Works like TemplateToGraph on a shape list that is already built, and leaves the graphic
        /// configuration alone.
        /// </summary>
        public void ShapeListToGraph(ShapeCollection shapeList)
        {
            try
            {
                this._workletMode = false;
                ClearGraph();
                shapeList.InitShapes(_graphControl, false);
                _graphControl.Abstract.Shapes.AddRange(shapeList);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(Resources.GraphLoadingUnhandledMessage, ex);
            }
        }

        /// <summary>
        /// Shows a container's inner shapes on the canvas for editing. Each shape is initialized
        /// again from the summary registered under its ShapeKey, given the container as parent, and
        /// added one at a time. Sets only the worklet-mode field, like the other loading methods.
        /// </summary>
        public void LoadInnerSteps(IShapeContainer stepContainer)
        {
            _workletMode = true;
            ShapeCollection innerShapes = SerializationUtility.CloneObject(stepContainer.InnerShapes);
            this._graphControl.Clear();
            innerShapes.InitShapes(_graphControl, false);
            foreach (Shape shape in innerShapes)
            {
                ShapeSummary design = _graphControl.StepSummaries[shape.ShapeKey];
                shape.Initialize(design.InitializationData);
                shape.ParentShape = stepContainer;
                _graphControl.AddShape(shape);
            }

            var config = stepContainer.InnerGraphicConfigXml;
            // An empty stored configuration is skipped.
            if (!string.IsNullOrEmpty(config))
            {
                _graphControl.GraphicConfiguration = SerializationUtility.XmlToObject<GraphGraphicConfiguration>(config);
            }
        }

        /// <summary>
        /// Colours steps from a run's flow records. Every shape is first reset to light gray; then
        /// each record, in order, colours its template step, so a later record for the same step
        /// overrides an earlier one. Records listed in stepsInError turn tomato red, light yellow
        /// marks active steps, and green marks completed ones. Records whose template step is not
        /// on the canvas are skipped.
        /// </summary>
        public void FlowToGraph(List<FlowStepMessage> flowSteps, List<Guid> stepsInError, bool simulatingFlowPath)
        {
            ShapeCollection steps = this._graphControl.Abstract.Shapes;
            Dictionary<Guid, int> counters = new Dictionary<Guid, int>();
            var defaultActiveColour = Color.LightYellow;
            var defaultCompletedColour = Color.FromArgb(178, 217, 140);
            var defaultErrorColour = Color.Tomato;
            var defaultColour = Color.LightGray;

            foreach (Shape shape in steps)
            {
                shape.NodeColor = defaultColour;
            }

            for (int j = 0; j < flowSteps.Count; j++)
            {
                var flowStep = flowSteps[j];
                Guid templateStepId = flowStep.TemplateStep.TemplateStepId;
                StepDesignBase step = (StepDesignBase)steps[templateStepId];
                if (step != null)
                {
                    // stepsInError holds flow record IDs, not template step IDs.
                    if (stepsInError.Contains(flowStep.Id))
                    {
                        step.NodeColor = defaultErrorColour;
                    }
                    else if (simulatingFlowPath)
                    {
                        // While simulating, the last record and any unfinished record are shown as
                        // active.
                        if (j == flowSteps.Count - 1 || !flowStep.TimeEnded.HasValue)
                        {
                            step.NodeColor = defaultActiveColour;
                        }
                        else
                        {
                            step.NodeColor = defaultCompletedColour;
                        }
                    }
                    else if (!flowStep.TimeEnded.HasValue || step is IShapeContainer 
                        && !(step is CallActivity) 
                        && !flowSteps[j].IsGroupOutputStep)
                    {
                        step.NodeColor = defaultActiveColour;
                    }
                    else
                    {
                        step.NodeColor = defaultCompletedColour;
                    }

                    // Counts visits per template step. A container's group output record does not
                    // count as a new visit: after an entry record, the output record gives 1 + 1 -
                    // 1 = 1. If the output record comes first, the counter becomes 0.
                    int counter;
                    if (counters.TryGetValue(templateStepId, out counter))
                    {
                        counter++;
                    }
                    else
                    {
                        counter = 1;
                    }

                    if (step is IShapeContainer && flowSteps[j].IsGroupOutputStep)
                    {
                        counter--;
                    }

                    step.StepCounter = counter;
                    counters[templateStepId] = counter;
                }
            }
        }

        /// <summary>
        /// Rebuilds the toolbox from the canvas's step summaries. Item handlers are removed with
        /// RemoveItemActivateHandlers before this control's handler is added. The fixed tabs differ
        /// for BPMN and step graphs; the summaries are then added in sorted order, skipping hidden
        /// ones.
        /// </summary>
        public void LoadStepsInToolbox()
        {
            this._stepsToolbox.RemoveItemActivateHandlers();
            this._stepsToolbox.ItemActivate += _stepsToolbox_ItemActivate;
            this._stepsToolbox.Clear();

            if (IsBpmn)
            {
                _stepsToolbox.AddTab(Resources.StartEvent);
                _stepsToolbox.AddTab(Resources.EndEvent);
                _stepsToolbox.AddTab(Resources.GateWays);
                _stepsToolbox.AddTab(Resources.BpmActivitiES);
                _stepsToolbox.AddTab(Resources.BpmnCalls);
                _stepsToolbox.AddTab(Resources.Data);
            }
            else
            {
                _stepsToolbox.AddTab(Resources.Initial);
                _stepsToolbox.AddTab(Resources.Ends);
                _stepsToolbox.AddTab(Resources.Decisions);
                _stepsToolbox.AddTab(Resources.Processes);
                _stepsToolbox.AddTab(Resources.Calls);
                _stepsToolbox.AddTab(Resources.Data);
                _stepsToolbox.AddTab(Resources.Other);
            }

            List<ShapeSummary> summaries = new List<ShapeSummary>(this._graphControl.StepSummaries.Values);
            summaries.Sort();
            foreach (ShapeSummary summary in summaries)
            {
                if (summary.Visible)
                {
                    // Each visible summary outside the Other category is also placed on tab 0,
                    // besides its own category tab.
                    if (summary.ShapeCategory != GetOtherCategory())
                    {
                        _stepsToolbox.AddItem(summary, 0);
                    }

                    // A category without a fixed tab gets a new tab on first use.
                    int tabIndex = _stepsToolbox.GetTabIndex(summary.ShapeCategory);
                    if (tabIndex == -1)
                    {
                        tabIndex = _stepsToolbox.AddTab(summary.ShapeCategory);
                    }

                    _stepsToolbox.AddItem(summary, tabIndex);
                }
            }

            this._stepsToolbox.SelectedTabIndex = 0;
        }

        private void _stepsToolbox_ItemActivate(object sender, ToolboxEventArgs e)
        {
            // Places the new shape near the canvas origin with a random offset, which spreads
            // shapes added by repeated clicks. Random.Next(-40, 40) excludes 40, so each
            // coordinate falls between 0 and 79. The canvas refreshes only when a shape was added.
            ShapeSummary summary = e.Tag as ShapeSummary;
            Random rand = new Random();
            int x = rand.Next(-40, 40);
            int y = rand.Next(-40, 40);
            PointF point = new PointF(40 + x, 40 + y);
            if (_graphControl.AddShapeAndHistory(summary.ShapeKey, point) != null)
            {
                _graphControl.Refresh();
            }
        }

        /// <summary>
        /// multiPagePrinter is handed to GraphPrinter unchanged.
        /// </summary>
        public PrintDocument GetGraphPrinter(bool multiPagePrinter)
        {
            return new GraphPrinter(this._graphControl, multiPagePrinter);
        }

        private void ShapesToVersion(TemplateVersionRequestResponse version)
        {
            StepsManager.ShapeListToStepMessage(version, _graphControl.Abstract.Shapes);
        }

        /// <summary>
        /// Casts without the type check that GetStep makes.
        /// </summary>
        public StepDesignBase GetTemplateStep(Guid templateStepId)
        {
            return (StepDesignBase)this._graphControl.Abstract.Shapes[templateStepId];
        }

        /// <summary>
        /// Refills the property grid's item list from the canvas, one entry per shape.
        /// </summary>
        public void LoadStepsInPropertyGrid()
        {
            this._propertyGrid.ClearAll();

            foreach (Shape shape in this._graphControl.Abstract.Shapes)
            {
                this._propertyGrid.AddItemToList(shape);
            }
        }

        /// <summary>
        /// Returns null when the ID finds no shape or finds a shape that is not a step, since is
        /// yields false for null.
        /// </summary>
        public StepDesignBase GetStep(Guid stepId)
        {
            Shape shape = this._graphControl.Abstract.Shapes[stepId];
            if (shape is StepDesignBase)
            {
                return (StepDesignBase)shape;
            }

            return null;
        }

        /// <summary>
        /// Keeps only StepDesignBase shapes, in canvas order.
        /// </summary>
        public StepDesignBase[] GetSteps()
        {
            List<StepDesignBase> steps = new List<StepDesignBase>();
            foreach (Shape shape in this._graphControl.Abstract.Shapes)
            {
                if (shape is StepDesignBase)
                {
                    steps.Add((StepDesignBase)shape);
                }
            }

            return steps.ToArray();
        }

        /// <summary>
        /// Clears the canvas's undo and redo history.
        /// </summary>
        public void ClearHistory()
        {
            this.History.Clear();
        }

        /// <summary>
        /// Counterpart of Initialize: empties the canvas and its history, detaches the property
        /// grid and toolbox handlers and disposes the canvas's context menu when it has one.
        /// </summary>
        public void Uninitialize()
        {
            this.ClearGraph();
            this.ClearHistory();
            _propertyGrid.ItemSelectionChanged -= _propertyGrid_ItemSelectionChanged;
            _stepsToolbox.RemoveItemActivateHandlers();
            if (this._graphControl.ContextMenuStrip != null)
            {
                this._graphControl.ContextMenuStrip.Dispose();
            }
        }

        /// <summary>
        /// Standard disposal of the component container; the canvas, being in Controls, is disposed
        /// with this control by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the canvas and fills the control with it. It sets the canvas defaults (no grid
        /// shown, grid size 20, rectangular connection paths, zoom 1, context menu off until
        /// Initialize) and routes the canvas's property requests to the property grid handlers.
        /// </summary>
        private void InitializeComponent()
        {
            GraphGraphicConfiguration graphGraphicConfiguration = new GraphGraphicConfiguration();
            this._graphControl = new GraphControl();
            this.SuspendLayout();
            this._graphControl.AllowAddConnection = true;
            this._graphControl.AllowAddShape = true;
            this._graphControl.AllowDeleteShape = true;
            this._graphControl.AllowDrop = true;
            this._graphControl.AllowMoveShape = true;
            this._graphControl.AutomataPulse = 10;
            this._graphControl.AutoScroll = true;
            this._graphControl.AutoScrollMinSize = new Size(20, 20);
            this._graphControl.BackgroundColor = SystemColors.Window;
            this._graphControl.BackgroundType = CanvasBackgroundType.FlatColor;
            this._graphControl.DefaultConnectionEnd = GraphDesign.ConnectionEnd.OutputAnchor;
            this._graphControl.Dock = DockStyle.Fill;
            this._graphControl.DoTrack = false;
            this._graphControl.EnableContextMenu = false;
            this._graphControl.EnableLayout = false;
            this._graphControl.FileName = null;
            graphGraphicConfiguration.DefaultConnectionPath = LinePathStyle.Rectangular;
            graphGraphicConfiguration.GridSize = 20;
            graphGraphicConfiguration.ShowGrid = false;
            this._graphControl.GraphicConfiguration = graphGraphicConfiguration;
            this._graphControl.GraphLayoutAlgorithm = GraphLayoutAlgorithm.SpringEmbedder;
            this._graphControl.Location = new Point(0, 0);
            this._graphControl.Name = "_graphControl";
            this._graphControl.ReadOnly = false;
            this._graphControl.ReadOnlyGraphStructure = false;
            this._graphControl.Size = new Size(339, 229);
            this._graphControl.SnapToGrid = false;
            this._graphControl.TabIndex = 0;
            this._graphControl.Text = "_graphControl";
            this._graphControl.WorkletMode = false;
            this._graphControl.Zoom = 1f;
            this._graphControl.ShowItemProperties += new EventHandler<EventArgs<PropertyBag>>(this._propertyGrid_ItemSelectionChanged);
            this._graphControl.ShowItemsProperties += new EventHandler<EventArgs<PropertyBag[]>>(this._propertyGrid_MultipleItemSelectionChanged);
            this.Controls.Add(this._graphControl);
            this.Name = "Designer";
            this.Size = new Size(339, 229);
            this.ResumeLayout(false);
        }
    }
}
