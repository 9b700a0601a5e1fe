/*
 * Models an expandable BPMN sub-process shape that owns a collection of inner shapes and draws
 * either a collapsed box or a live preview of them. Expanding stores the collapsed size in the
 * configuration, clones the inner shapes into a render-only collection, and grows the box around
 * them. Each paint moves those clones inside the box, and collapsing deletes them and restores the
 * stored size. Saving rebuilds the hidden connections that link the container's two internal
 * connectors to every inner start and end event. The expand/collapse toggle is reachable from a
 * mouse hit area or a menu item, and both go through an undoable property change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Fennorix.Bpmn.Design.Events;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design;
using Qframework.Common;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;
using Fennorix.Windows.Controls.GraphDesign.UI;
using Fennorix.Windows.Controls.GraphDesign.UndoRedoActions;
using Fennorix.Bpmn.Configuration.Activities;

namespace Fennorix.Bpmn.Design.Activities
{
	[FennorixStep("7EC9DC75-2470-4587-9E4B-9AF47398B5A8")]
	[Serializable]
	public class SubProcess : StepContainerBase
	{
		#region Fields

		/// <summary>
		/// Bitmaps shared by all instances, loaded lazily from resources by the properties below.
		/// </summary>
		static Bitmap _smallThumbnail;
		static Bitmap _collapseImage;
		static Bitmap _expandImage;
		/// <summary>
		/// Margin between the container border and the inner shapes, used both when sizing the
		/// expanded box and when offsetting the rendered clones.
		/// </summary>
		public const float InnerShapesPadding = 25;
		private PointF _innerShapesUpperLeftCorner;
		/// <summary>
		/// Deep copies of InnerShapes used only for drawing, so relocating them never moves the
		/// real inner shapes.
		/// </summary>
		private ShapeCollection _innerShapesToRender = new ShapeCollection();
		#endregion Fields

		#region CTOR
		public SubProcess() : base(new SubProcessConfiguration())
		{
			this.Text = Resources.SubProcess;
			// The four visible corner connectors carry the outer flow.
			Connectors.Add(this, ConnectorLocation.TopLeft);
			Connectors.Add(this, ConnectorLocation.TopRight);
			Connectors.Add(this, ConnectorLocation.BottomLeft);
			Connectors.Add(this, ConnectorLocation.BottomRight);

			// Two hidden inner connectors, found later by the names "_EnterSubProcess" and
			// "_ExitSubProcess", link the container to its inner start and end events.
			var entranceConnector = Connectors.Add(this, ConnectorLocation.InnerTopLeft, ConnectorDirection.Output, false);
			entranceConnector.Name = "_EnterSubProcess";
			entranceConnector.Visible = false;

			var exitConnector = Connectors.Add(this, ConnectorLocation.InnerTopLeft, ConnectorDirection.Input, false);
			exitConnector.Name = "_ExitSubProcess";
			exitConnector.Visible = false;

			InnerShapes = new ShapeCollection();


			NodeColor = Color.FromArgb(230, 230, 230);
			MinSize = new SizeF(150, 56);
			MouseDown += SubProcess_MouseDown;
		}
		#endregion CTOR

		#region Properties

		/// <summary>
		/// The size follows the stored collapsed size or the inner shapes, not the text.
		/// </summary>
		public override bool ResizeOnTextChange
		{
			get { return false; }
		}

		public override void SaveConfiguration()
		{
			// The base configuration is saved before the hidden inner connections are
			// synchronised.
			base.SaveConfiguration();
			UpdateEnterConnections();
			UpdateExitConnections();
		}

		/// <summary>
		/// Rebuilds the exit connector's list so it holds one hidden connection from each inner
		/// EndEvent's "_ExitSubProcess" connector. Existing connections are reused when found; new
		/// ones are also added to the end event's connector. Connections from sources no longer
		/// returned for EndEvent drop out of this list.
		/// </summary>
		private void UpdateExitConnections()
		{
			var exitConnections = new List<Connection>();
			var exitConnector = Connectors["_ExitSubProcess"];
			foreach (var endShape in (List<Shape>)InnerShapes[typeof(EndEvent)])
			{
				var endOutputConnector = endShape.Connectors["_ExitSubProcess"];
				var conn = exitConnector.Connections.Find(con => con.From == endOutputConnector);
				if (conn == null)
				{
					conn = new Connection(Site);
					conn.Visible = false;
					conn.IsInnerConnection = true;
					conn.From = endOutputConnector;
					conn.To = exitConnector;
					conn.From.Connections.Add(conn);
					conn.To.Connections.Add(conn);
					exitConnections.Add(conn);
				}
				else
					exitConnections.Add(conn);
			}

			// New connections were already appended to this list inside the loop, so it is cleared
			// and refilled to hold each connection exactly once.
			exitConnector.Connections.Clear();
			exitConnector.Connections.AddRange(exitConnections);
		}

		/// <summary>
		/// Mirrors the exit case in the opposite direction: each hidden connection runs from the
		/// container's "_EnterSubProcess" output to the same-named connector of one inner
		/// StartEvent.
		/// </summary>
		private void UpdateEnterConnections()
		{
			var enterConnections = new List<Connection>();
			var enterConnector = Connectors["_EnterSubProcess"];
			foreach (var startShape in (List<Shape>)InnerShapes[typeof(StartEvent)])
			{
				var startInputConnector = startShape.Connectors["_EnterSubProcess"];
				var conn = enterConnector.Connections.Find(con => con.To == startInputConnector);
				if (conn == null)
				{
					conn = new Connection(Site);
					conn.Visible = false;
					conn.IsInnerConnection = true;
					conn.From = enterConnector;
					conn.To = startInputConnector;
					conn.From.Connections.Add(conn);
					conn.To.Connections.Add(conn);
					enterConnections.Add(conn);
				}
				else
					enterConnections.Add(conn);
			}

			enterConnector.Connections.Clear();
			enterConnector.Connections.AddRange(enterConnections);
		}

		internal static Bitmap CollapseImage
		{
			get
			{
				// The image is reloaded when it is missing or its pixel format reads as zero
				// (undefined).
				if (_collapseImage == null || _collapseImage.PixelFormat == 0)
				{
					_collapseImage = Resources.SubProcessCollapse;
				}
				return _collapseImage;
			}
		}

		internal static Bitmap ExpandImage
		{
			get
			{
				if (_expandImage == null || _expandImage.PixelFormat == 0)
				{
					_expandImage = Resources.SubProcessExpand;
				}
				return _expandImage;
			}
		}

		public override Bitmap StepThumbnail
		{
			get
			{
				if (_smallThumbnail == null || _smallThumbnail.PixelFormat == 0)
				{
					_smallThumbnail = Resources.SubProcessSmall;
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
			get { return Resources.SubProcessDescription; }
		}

		public override string ShapeCategory
		{
			get { return Resources.Activities; }
		}

		public override string InnerGraphicConfigXml { get; set; }

		public override bool Expanded
		{
			get
			{
				return (Configuration as SubProcessConfiguration).IsExpanded;

			}
			set
			{
				// Resizing is disabled while expanded, because the box size is then derived from
				// the inner shapes.
				var config = (SubProcessConfiguration)Configuration;
				config.IsExpanded = value;
				Resizable = !value;
				if (value)
				{
					// Keeps the current collapsed size so that collapsing can restore it.
					config.Width = Width;
					config.Height = Height;
					UpdateInnerShapesToRender();
				}
				else
				{
					if (config.Width > 0)
					{
						//If the container was expanded and has customized size we restore it
						X += (Width - config.Width) / 2;
						Width = config.Width;
						Height = config.Height;
					}
					DeleteRenderedShapes();
				}
				if (GraphControl != null)
					GraphControl.Invalidate();
			}
		}

		private void DeleteRenderedShapes()
		{
			foreach (var shape in _innerShapesToRender)
				shape.Delete();
			_innerShapesToRender.Clear();
		}

		/// <summary>
		/// Records an undo entry holding the old and new value before applying the change. In
		/// read-only mode no entry is recorded, but the value is still set, and otherwise
		/// GraphControl must be available.
		/// </summary>
		private bool ExpandedWithHistory
		{
			set
			{
				if (!ReadOnly)
				{
					var changeAction = new ChangeGenericPropertyAction<SubProcess, bool>(this, "Expanded", Expanded, value);
					GraphControl.History.Add(changeAction);
				}
				Expanded = value;
			}
		}

		/// <summary>
		/// Top-left of the toggle image, 25/3 (about 8.3) units inside the box's top-left corner.
		/// </summary>
		private PointF ExpandCollapseImageLocation
		{
			get
			{
				return new PointF(
					Rectangle.X + InnerShapesPadding / 3,
					Rectangle.Y + InnerShapesPadding / 3);
			}
		}
		#endregion Properties

		#region Methods

		#region Init

		/// <summary>
		/// Seeds a new sub-process with a start event at (100,100) and an end event at (300,100),
		/// joined by an arrow from the start's TopRight connector to the end's BottomLeft
		/// connector. The connection is held only in those two connectors' lists and is not added
		/// to InnerShapes.
		/// </summary>
		private void InitializeInnerSteps()
		{
			var startEvent = new StartEvent();
			var endEvent = new EndEvent();

			startEvent.X = 100;
			startEvent.Y = 100;
			startEvent.ParentShape = this;

			endEvent.X = 300;
			endEvent.Y = startEvent.Y;
			endEvent.ParentShape = this;

			Connection connection = new Connection();

			connection.From = startEvent.Connectors.GetConnector(ConnectorLocation.TopRight);
			connection.To = endEvent.Connectors.GetConnector(ConnectorLocation.BottomLeft);
			connection.From.Connections.Add(connection);
			connection.To.Connections.Add(connection);
			connection.LineEnd = ConnectionEnd.Arrow;
			connection.LinePath = LinePathStyle.Vertical;

			InnerShapes.Add(startEvent);
			InnerShapes.Add(endEvent);
		}

		public override void Initialize(object initializationInfo)
		{
			// Only an empty sub-process is seeded, so loaded content is kept. SetContentUpdated
			// then marks the new content as changed.
			if (InnerShapes.Count == 0)
			{
				InitializeInnerSteps();
				SetContentUpdated();
			}
		}
		#endregion Init

		#region Draw

		protected override void UpdateInnerShapesToRender()
		{
			// Clones are collapsed and deselected so that nested containers render as plain boxes.
			_innerShapesToRender = SerializationUtility.CloneObject(InnerShapes);
			foreach (var shape in _innerShapesToRender)
			{
				if (shape is IShapeContainer)
					((IShapeContainer)shape).Expanded = false;
				shape.IsSelected = false;
			}

			//Resize Container
			if (_innerShapesToRender.Count > 0)
			{
				// The box is centred horizontally on its old centre with its top edge unchanged.
				// For example, with 200x60 shapes and a box at X 0, Y 0, W 150: X = 75 - 100 =
				// -25, Inflate by 25 gives X -50, Y -25, 250x110, and adding 25 to Y brings it
				// back to 0.
				RectangleF rect = _innerShapesToRender.ShapesRectangle;
				rect.X = Rectangle.X + Rectangle.Width / 2 - rect.Width / 2;
				rect.Y = Rectangle.Y;
				rect.Inflate(InnerShapesPadding, InnerShapesPadding);
				rect.Y += InnerShapesPadding;
				Rectangle = rect;
			}
		}

		protected override void DrawStep(Graphics g)
		{
			Bitmap expandCollapeImage;
			// With no inner shapes the expanded state draws like the collapsed one and still shows
			// the expand image.
			if (Expanded && _innerShapesToRender.Count > 0)
			{
				DrawSubProcess(g);
				_innerShapesUpperLeftCorner = _innerShapesToRender.GetUpperLeftCorner();
				// The clones are moved on every paint so that their upper-left corner sits one
				// padding inside the box, which keeps them following the container when it moves.
				_innerShapesToRender.RelocateShapesCoordinates(
					_innerShapesUpperLeftCorner,
					new PointF(Rectangle.X + InnerShapesPadding, Rectangle.Y + InnerShapesPadding));
				_innerShapesToRender.Paint(g);
				expandCollapeImage = CollapseImage;
			}
			else
			{
				DrawSubProcess(g);
				expandCollapeImage = ExpandImage;
			}

			g.DrawImage(expandCollapeImage, ExpandCollapseImageLocation);
		}

		/// <summary>
		/// Builds a rounded rectangle with 5-unit corners, each bent through a midpoint inset by
		/// 5/3. It fills the shape with the background brush and outlines it with a 2-pixel pen.
		/// Text is drawn 20 units inside the border, and only when the box is collapsed.
		/// </summary>
		private void DrawSubProcess(Graphics g)
		{
			const float cornerSize = 5;
			float cornerDiff = cornerSize / 3;
			var path = new GraphicsPath();
			RectangleF r = Rectangle;
			//Define Curve_shape
			var points = new PointF[]
                    {
			new PointF(r.X + cornerSize, r.Y),
			new PointF(r.Right - cornerSize, r.Y),
			new PointF(r.Right - cornerDiff, r.Y + cornerDiff),
			new PointF(r.Right, r.Y + cornerSize),

			new PointF(r.Right, r.Bottom - cornerSize),
			new PointF(r.Right - cornerDiff, r.Bottom - cornerDiff),
			new PointF(r.Right - cornerSize, r.Bottom),
			new PointF(r.X + cornerSize, r.Bottom),

			new PointF(r.X + cornerDiff, r.Bottom - cornerDiff),
			new PointF(r.X, r.Bottom - cornerSize),

			new PointF(r.X, r.Y + cornerSize),
			new PointF(r.X + cornerDiff, r.Y + cornerDiff)
			};

			path.AddLine(points[0], points[1]);
			path.AddCurve(new PointF[] { points[1], points[2], points[3] }, 1f);
			path.AddLine(points[3], points[4]);
			path.AddCurve(new PointF[] { points[4], points[5], points[6] }, 1f);
			path.AddLine(points[6], points[7]);
			path.AddCurve(new PointF[] { points[7], points[8], points[9] }, 1f);
			path.AddLine(points[9], points[10]);
			path.AddCurve(new PointF[] { points[10], points[11], points[0] }, 1f);

			using (var backgroundBrush = CreateBackgroundBrush())
				g.FillPath(backgroundBrush, path);

			using (Pen p = new Pen(MarkerColor, 2))
				g.DrawPath(p, path);

			path.Dispose();
			if (!Expanded && !string.IsNullOrEmpty(Text))
			{
				RectangleF tempRect = new RectangleF(Rectangle.Location, Rectangle.Size);
				tempRect.Inflate(-20, -20);
				DrawMultilineString(Text, tempRect, mFont, g);
			}
		}
		#endregion Draw

		#region Edit
		private void Expand_Click(object sender, EventArgs e)
		{
			// Deselects the container before toggling, and the toggle is recorded for undo.
			IsSelected = false;
			ExpandedWithHistory = !Expanded;
		}

		private void SubProcess_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The hit area is a 20x20 square centred on the image's top-left point, built by
				// inflating a zero-size rectangle by 10 on each side.
				RectangleF expandCollapseImageRect = new RectangleF(ExpandCollapseImageLocation, SizeF.Empty);
				expandCollapseImageRect.Inflate(10, 10);
				if (expandCollapseImageRect.Contains(GraphControl.MouseDownPoint))
					Expand_Click(sender, EventArgs.Empty);
			}
		}

		protected override void OnShowStepProperties(object sender, EventArgs e)
		{
			// Opening properties switches the control to editing the inner shapes instead of
			// showing a step form.
			GraphControl.RaiseEditingInnerShapes(this);
		}
		#endregion Edit

		#region Validate
		public override ValidationResult ValidateNode()
		{
			// Requires at least one input and exactly one standard output. A missing side gives
			// one error, and more than one output gives a separate error.
			ValidationResult validationResult = base.ValidateNode();
			var inputConnections = GetInputConnections();
			var outputConnections = GetStandardOutputConnections();
			if (inputConnections.Count == 0 || outputConnections.Count == 0)
				validationResult.AddError(string.Format(Resources.SubProcessMissingConnections, Name));
            if (outputConnections.Count > 1)
                validationResult.AddError(string.Format(Resources.SubProcessHasTooManyConnections, Name));

			if (InnerShapes.Count == 0)
				validationResult.AddError(string.Format(Resources.SubProcessCannotBeEmpty, Name));

			//Inner Child Validatates

			bool hasStartEvent = false;
			bool hasEndEvent = false;
			// The foreach casts every inner shape to StepDesignBase, copies each inner step's
			// errors into this result, and tracks whether any start-type and any end-type step
			// exists.
			foreach (StepDesignBase step in InnerShapes)
			{
				ValidationResult stepValidation = step.ValidateNode();

				if (stepValidation.IsValid == false)
				{
					foreach (var error in stepValidation.GetErrors())
					{
						validationResult.AddError(error);
					}
				}

				hasStartEvent = hasStartEvent || step is StartEvent || step is StepInitial;
				hasEndEvent = hasEndEvent || step is EndEvent || step is TerminateEndEvent || step is StepEnd;
			}

			if (!hasStartEvent || !hasEndEvent)
				validationResult.AddError(string.Format(Fennorix.Steps.Design.Properties.Resources.StepSubprocessValidationMessage, Name));
			return validationResult;
		}
		#endregion Validate

		#endregion Methods

		public override ToolStripItem[] MenuItems
		{
			get
			{
				var items = new System.Collections.Generic.List<ToolStripItem>();
				// Keeps all base items except the last one, inserts the checked Expand toggle and
				// a separator, then appends the last base item.
				for (int i = 0; i < base.MenuItems.Length - 1; i++)
				{
					items.Add(base.MenuItems[i]);
				}

				var expand = new GraphMenuItem(Resources.Expand, Expand_Click);
				expand.CheckOnClick = true;
				expand.Checked = Expanded;
				items.Add(expand);
				items.Add(new ToolStripSeparator());
				items.Add(base.MenuItems[base.MenuItems.Length - 1]);

				return items.ToArray();
			}
		}

		protected override bool IncludeFlowStatusProperties()
		{
			return false;
		}

		public override void ChangeStepConfigurationIds(GuidCopyManager guidCopyManager)
		{
			// Passes the same manager to every inner step, then marks the content as updated.
			foreach (var shape in InnerShapes)
			{
				if (shape is StepDesignBase)
					(shape as StepDesignBase).ChangeStepConfigurationIds(guidCopyManager);
			}
			SetContentUpdated();
		}
	}
}
