/*
 * Shows a call activity: a node that points to a template by its id. When the node is expanded, it
 * loads that template's shapes through TemplateActions and StepsManager. It then grows its own
 * rectangle to fit them and paints them inside a rounded border. The expanded flag and the size
 * the node had before expanding live in the CallActivityConfiguration, so collapsing can bring
 * back the old size. A left click on the icon near the top-left corner, or the Expand menu item,
 * toggles the state through ExpandedWithHistory. That path records an undo entry unless the node
 * is read-only. Validation requires inputs, exactly one standard output and a template id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Fennorix.Bpmn.Configuration;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Design.Activities.Forms;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Design;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Windows.Controls.GraphDesign.UI;
using Fennorix.Windows.Controls.GraphDesign.UndoRedoActions;
using Fennorix.Bpmn.Design.Common.EditorForms;
using Fennorix.Steps.Design.Forms;
using Fennorix.Steps.Configuration;
using Fennorix.BusinessLayer.Messages.Core;
using Fennorix.Common.Messages.Core;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common;

namespace Fennorix.Bpmn.Design.Activities
{
    [Serializable]
    [FennorixStep("DA0D6D1F-022F-4AFA-AEFB-4F8966649A9D")]
    public class CallActivity : StepContainerBase
    {
        #region >>> Private Fields <<<

        /// <summary>
        /// Static, so one bitmap is shared by every instance. StepThumbnail reloads it from
        /// resources when it is null or its PixelFormat reads as 0.
        /// </summary>
        private static Bitmap _smallThumbnail;
        /// <summary>
        /// Filled or cleared only by UpdateInnerShapesToRender. DrawStep paints these shapes only
        /// while the node is expanded and the collection is not empty.
        /// </summary>
        private ShapeCollection _innerShapesToRender = new ShapeCollection();
        /// <summary>
        /// Set again on each expanded paint to where the inner shapes currently start. It is the
        /// source point for relocating them.
        /// </summary>
        private PointF _innerShapesUpperLeftCorner;

        #endregion

        #region >>> Constructor <<<

        /// <summary>
        /// The MouseDown handler is wired here so that clicks on the expand/collapse icon can be
        /// detected.
        /// </summary>
        public CallActivity() : base(new CallActivityConfiguration())
        {
            Text = Resources.CallActivity;
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both);
            InnerShapes = new ShapeCollection();

            NodeColor = Color.FromArgb(230, 230, 230);
            MinSize = new SizeF(150, 56);
            MouseDown += CallActivity_MouseDown;
        }

        #endregion

        #region >>> Properties <<<

        public override bool ResizeOnTextChange
        {
            get { return false; }
        }

        #endregion

        #region >>> BpmStepBase members <<<

        /// <summary>
        /// Returns the step thumbnail to be used in the toolbox
        /// </summary>
        public override Bitmap StepThumbnail
        {
            get
            {
                if (_smallThumbnail == null || _smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Resources.CallActivitySmall;
                }
                return _smallThumbnail;
            }
        }

        protected override Bitmap StepImage
        {
            get { return null; }
        }

        public override string ShapeDescription
        {
            get { return Resources.CallActivityDescription; }
        }

        public override string ShapeCategory
        {
            get { return Resources.Activities; }
        }

        /// <summary>
        /// The getter and setter both go straight to the configuration, so the flag is saved with
        /// the step.
        /// </summary>
        public override bool Expanded
        {
            get
            {
                return (Configuration as CallActivityConfiguration).IsExpanded;
            }
            set
            {
                var config = (CallActivityConfiguration)Configuration;
                config.IsExpanded = value;

                // Resizing is turned off while expanded, because the size then comes from the
                // template's shapes.
                Resizable = !value;

                if (value)
                {
                    // The current size must be stored before UpdateInnerShapesToRender replaces
                    // Rectangle. Otherwise collapsing would have nothing to restore.
                    config.Width = Width;
                    config.Height = Height;
                    UpdateInnerShapesToRender();
                }
                else
                {
                    // A Width of 0 means no size was ever saved, so the expanded size is kept. X
                    // moves by half the width difference so the centre stays put: collapsing from
                    // 400 to a saved 150 moves X right by 125.
                    if (config.Width > 0)
                    {
                        X += (Width - config.Width) / 2;
                        Width = config.Width;
                        Height = config.Height;
                    }
                }
                GraphControl.Invalidate();
            }
        }

        /// <summary>
        /// When the node is editable, it records an undo action on the "Expanded" property with the
        /// old and new values, and only then applies the change. When read-only, the value is
        /// applied with no history entry.
        /// </summary>
        private bool ExpandedWithHistory
        {
            set
            {
                if (!ReadOnly)
                {
                    var historyEntry = new ChangeGenericPropertyAction<CallActivity, bool>(
                        this, "Expanded", Expanded, value);
                    GraphControl.History.Add(historyEntry);
                }
                Expanded = value;
            }
        }

        private PointF ExpandCollapseImageLocation
        {
            get
            {
                // The same point is used to draw the icon and, in CallActivity_MouseDown, to
                // hit-test clicks on it.
                return new PointF(Rectangle.X + 8.333333f, Rectangle.Y + 8.333333f);
            }
        }

        #endregion

        #region >>> Private/Protected members <<<

        private void InitializeInnerSteps()
        {
        }

        /// <summary>
        /// Runs only when InnerShapes is empty. initializationInfo is not read.
        /// </summary>
        public override void Initialize(object initializationInfo)
        {
            if (InnerShapes.Count == 0)
            {
                InitializeInnerSteps();
                SetContentUpdated();
            }
        }

        /// <summary>
        /// The inner shapes are cleared when the template id is empty, when no template comes back,
        /// or when it is not a BPMN template. In those cases the rectangle is left as it is.
        /// </summary>
        protected override void UpdateInnerShapesToRender()
        {
            var callActivityConfig = (CallActivityConfiguration)Configuration;
            if (callActivityConfig.TemplateId != Guid.Empty)
            {
                TemplateVersionRequestResponse template = TemplateActions.Instance.GetTemplateVersion(callActivityConfig.TemplateId);
                if (template != null && template.IsBpmn)
                {
                    _innerShapesToRender = StepsManager.GetShapeList(template, GraphControl);
                }
                else
                    _innerShapesToRender.Clear();
            }
            else
                _innerShapesToRender.Clear();

            // Any nested container is forced collapsed, so only the template's top level is drawn
            // inside this node.
            foreach(var shape in _innerShapesToRender)
                if (shape is IShapeContainer)
                ((IShapeContainer)shape).Expanded = false;

            if (_innerShapesToRender.Count > 0)
            {
                //Resize the Activity according to the innerShapes Bounding rectangle;
                RectangleF r = _innerShapesToRender.ShapesRectangle;
                // The horizontal centre and the top are kept. For shapes measuring 300x200 and a
                // node at X=100 with width 150: r.X = 100+75-150 = 25. After Inflate, r is X=0,
                // width 350, height 250. The Y shift below moves the top edge back to the node's
                // original top.
                r.X = Rectangle.X + Rectangle.Width / 2 - (r.Width / 2);
                r.Y = Rectangle.Y;
                r.Inflate(25, 25);
                r.Y += 25; //Have the logo fits in the subprocess
                Rectangle = r;
            }
        }

        /// <summary>
        /// On each expanded paint the inner shapes are moved from their current upper-left corner
        /// to 25 units inside this node. This keeps them following the node when it is dragged.
        /// </summary>
        protected override void DrawStep(Graphics g)
        {
            Bitmap expandCollapseImage;
            if (Expanded && _innerShapesToRender.Count > 0)
            {
                DrawCallActivity(g);

                //Draw inner Steps
                _innerShapesUpperLeftCorner = _innerShapesToRender.GetUpperLeftCorner();
                _innerShapesToRender.RelocateShapesCoordinates(_innerShapesUpperLeftCorner,new PointF(Rectangle.X + 25f, Rectangle.Y + 25f));
                _innerShapesToRender.Paint(g);
                expandCollapseImage = SubProcess.CollapseImage;
            }
            else
            {
                DrawCallActivity(g);
                expandCollapseImage = SubProcess.ExpandImage;
            }
            g.DrawImage(expandCollapseImage, ExpandCollapseImageLocation);
        }

        /// <summary>
        /// Builds the outline from four straight edges, each inset 5 units from the corners. Each
        /// corner is a three-point curve with tension 1 through a point 5/3 units in from the
        /// corner, which rounds it. The outline is filled with the background brush and stroked 4
        /// units wide in MarkerColor.
        /// </summary>
        private void DrawCallActivity(Graphics g)
        {
            float curveOffset = 5f / 3f;
            var p = new GraphicsPath();
            RectangleF r = Rectangle;
            PointF[] points = new PointF[] 
            {                    
                new PointF(r.X + 5f, r.Y),
                new PointF(r.Right - 5f, r.Y),
                new PointF(r.Right - curveOffset, r.Y + curveOffset),    //CURVE
                new PointF(r.Right, r.Y + 5f),
                new PointF(r.Right, r.Bottom - 5f),
                new PointF(r.Right - curveOffset, r.Bottom - curveOffset),   //CURVE
                new PointF(r.Right - 5f, r.Bottom),
                new PointF(r.X + 5f, r.Bottom),
                new PointF(r.X + curveOffset, r.Bottom - curveOffset),  //CURVE
                new PointF(r.X, r.Bottom - 5f),
                new PointF(r.X, r.Y + 5f),
                new PointF(r.X + curveOffset, r.Y + curveOffset) //CURVE
            };
            
            p.AddLine(points[0], points[1]);
            p.AddCurve(new PointF[] { points[1], points[2], points[3] }, 1f);
            p.AddLine(points[3], points[4]);
            p.AddCurve(new PointF[] { points[4], points[5], points[6] }, 1f);
            p.AddLine(points[6], points[7]);
            p.AddCurve(new PointF[] { points[7], points[8], points[9] }, 1f);
            p.AddLine(points[9], points[10]);
            p.AddCurve(new PointF[] { points[10], points[11], points[0] }, 1f);
            
            using (Brush b = CreateBackgroundBrush())
            {
                g.FillPath(b, p);
            }

            using (Pen r1 = new Pen(MarkerColor, 4))
            {
                g.DrawPath(r1, p);
            }
            p.Dispose();
            // Text is drawn only when collapsed, 20 units in from each edge, so it does not
            // overlap the inner shapes.
            if (!Expanded && !String.IsNullOrEmpty(Text))
            {
                RectangleF textRectangle = new RectangleF(Rectangle.Location, Rectangle.Size);
                textRectangle.Inflate(-20f, -20f);
                DrawMultilineString(Text, textRectangle, mFont, g);
            }
        }

        #endregion

        /// <summary>
        /// Clears the selection first, then flips the state through the history-recording setter.
        /// </summary>
        private void Expand_Click(object sender, EventArgs e)
        {
            IsSelected = false;
            ExpandedWithHistory = !Expanded;
        }

        private void CallActivity_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A zero-size rectangle inflated by 10 becomes a 20x20 square centred on the
                // icon's top-left point. The test uses GraphControl.MouseDownPoint rather than
                // e.Location.
                var rect = new RectangleF(ExpandCollapseImageLocation, SizeF.Empty);
                rect.Inflate(10, 10);
                if (rect.Contains(GraphControl.MouseDownPoint))
                    Expand_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each check adds its own error, so one node can report missing connections and a missing
        /// template together.
        /// </summary>
        public override ValidationResult ValidateNode()
        {
            ValidationResult result = base.ValidateNode();

            int numOfInputConnections = GetInputConnections().Count;
            int numOfOutputConnections = GetStandardOutputConnections().Count;

            if (numOfInputConnections == 0 || numOfOutputConnections == 0) result.AddError(String.Format(Resources.CallActivityMissingConnections, Name));
            if (numOfOutputConnections > 1) result.AddError(String.Format(Resources.CallActivityHasTooManyConnections, Name));

            if(((CallActivityConfiguration)Configuration).TemplateId == Guid.Empty)
                result.AddError(String.Format(Resources.CallActivityTemplateNotConfigured, Name));

            return result;
        }

        /// <summary>
        /// Copies every base item except the last one. It then inserts a checkable Expand item and
        /// a separator, and puts the base's last item at the end.
        /// </summary>
        public override ToolStripItem[] MenuItems
        {
            get
            {
                var result = new List<ToolStripItem>();
                for (int i = 0; i < base.MenuItems.Length - 1; i++)
                    result.Add(base.MenuItems[i]);
                var expand = new GraphMenuItem(Resources.Expand, Expand_Click) { CheckOnClick = true, Checked = Expanded };
                result.Add(expand);
                result.Add(new ToolStripSeparator());
                result.Add(base.MenuItems[base.MenuItems.Length - 1]);
                return result.ToArray();
            }
        }

        protected override bool IncludeFlowStatusProperties()
        {
            return false;
        }

        /// <summary>
        /// Passes the copy manager to each inner StepDesignBase, then marks the content as updated.
        /// </summary>
        public override void ChangeStepConfigurationIds(GuidCopyManager guidCopyManager)
        {
            foreach (var innerShape in InnerShapes)
                if (innerShape is StepDesignBase)
                    (innerShape as StepDesignBase).ChangeStepConfigurationIds(guidCopyManager);
            SetContentUpdated();
        }

        public override FrmStepBase GetConfigForm()
        {
            return new FrmCallActivity();
        }
    }
}
