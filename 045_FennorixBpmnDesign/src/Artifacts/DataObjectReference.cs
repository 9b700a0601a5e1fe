/*
 * Defines a fixed-size designer shape drawn as a page with a folded top-right corner, backed by a
 * DataObjectReferenceConfiguration. The constructor sets the minimum size, colour and font, turns
 * off resizing and adds one in-and-out connector on each side. Text always reads the
 * configuration's current Name, and setting it writes the same string to Name and Description.
 * DrawStep draws only the outline, and AddProperties rebuilds the title, size and location entries
 * for the property grid.
 */
using Fennorix.Bpmn.Design.Artifacts.Forms;
using Fennorix.Bpmn.Configuration.Artifacts;
using Fennorix.Steps.Design;
using Fennorix.Windows.Controls.GraphDesign;
using System.Drawing;
using System.Drawing.Drawing2D;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Bpmn.Design.Artifacts
{

    [FennorixStepAttribute("db9bb73d-e878-47ba-8401-0678b00de793")]
    [System.Serializable()]
    public class DataObjectReference : StepDesignBase
    {
        #region Variable Declaration
        private const float HitTolerance = 5;
        private Bitmap _smallThumbnail = default;
        #endregion

        #region Constructors
        public DataObjectReference()
            : base(new DataObjectReferenceConfiguration())
        {
            // The minimum box is 45 by 60. The folded corner drawn later always takes 10 units of
            // width and height from it, which leaves a 35-unit top edge at this size.
            MinSize = new SizeF(45, 60);
            NodeColor = Color.Gray;
            FontSize = 11;
            Resizable = false;
            // There is one connector per side, each taking links in both directions.
            // TextAnnotation below uses In connectors instead.
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.InOut, true);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.InOut, true);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.InOut, true);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.InOut, true);
        }
        #endregion

        #region Public Properties

        public override Bitmap StepThumbnail
        {
            get
            {
                // The resource bitmap is loaded when nothing is cached, or when the cached one
                // reports pixel format 0 (PixelFormat.Undefined). It is then kept in the field for
                // later calls.
                if (_smallThumbnail == null || (int)_smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Properties.Resources.DataObjectSmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get
            {
                return Properties.Resources.DataObjectReferenceDescription;
            }
        }

        public override string ShapeName
        {
            get
            {
                return Properties.Resources.DataObjectReference;
            }
        }

        public override string ShapeCategory
        {
            get
            {
                return Properties.Resources.Artifacts;
            }
        }

        public override bool ResizeOnTextChange
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the UI text representation of this shape.
        /// </summary>
        /// <value>The text.</value>
        public override string Text
        {
            get
            {
                // The configuration's Name is copied into the base text field on every read, so
                // mText matches the configuration before it is returned.
                mText = Configuration.Name;
                return mText;
            }
            set
            {
                // The base text is set first, then the same string goes to both Name and
                // Description. Any earlier description is overwritten whenever the title changes.
                base.Text = value;
                Configuration.Name = value;
                Configuration.Description = value;
            }
        }
        #endregion

        #region Public Methods

        public override Steps.Design.Forms.FrmStepBase GetConfigForm()
        {
            // Each call returns a new FrmArtifact. The same form type serves all three artifact
            // shapes here.
            return new FrmArtifact();
        }
        #endregion

        #region Overrides Methods
        protected override void DrawStep(Graphics g)
        {
            DrawDataObjectReference(g);
        }

        private void DrawDataObjectReference(Graphics g)
        {
            var rectangle = Rectangle;
            // For a box at (0,0) of 45 by 60, the points are (0,0), (35,0), (0,60), (45,60),
            // (45,10) and (35,10). The second, fifth and sixth points mark the 10-unit fold.
            PointF[] points =
            {
                new PointF(rectangle.X,rectangle.Y),
                new PointF(rectangle.Right-10,rectangle.Y),
                new PointF(rectangle.X,rectangle.Bottom),
                new PointF(rectangle.Right,rectangle.Bottom),
                new PointF(rectangle.Right,rectangle.Y+10),
                new PointF(rectangle.Right-10,rectangle.Y+10)
            };

            // All segments go into one open figure, so GDI+ joins each AddLine start to the
            // previous end. In this order every joining segment retraces an edge already added;
            // for example, the second call first draws (35,0) back to (0,0). Reordering these
            // calls can add stray lines.
            GraphicsPath pathB = new GraphicsPath();

            pathB.AddLine(points[0], points[1]);
            pathB.AddLine(points[0], points[2]);
            pathB.AddLine(points[2], points[3]);
            pathB.AddLine(points[3], points[4]);
            // These three segments are the fold's diagonal, then its vertical and horizontal
            // edges, which close the corner triangle.
            pathB.AddLine(points[1], points[4]);
            pathB.AddLine(points[1], points[5]);
            pathB.AddLine(points[4], points[5]);

            // The pen is a 2-unit solid stroke in the border colour. The pen and the path are both
            // disposed right after drawing.
            Pen penB = new Pen(BorderColor, 2);
            penB.DashStyle = DashStyle.Solid;

            g.DrawPath(penB, pathB);
            pathB.Dispose();
            penB.Dispose();
        }

        private void DrawTitle(string text, RectangleF rectangle, Font font, Graphics g)
        {
            using (StringFormat format = new StringFormat())
            {
                using (Brush newBrush = TextBrush)
                {
                    // Text is centred horizontally and anchored to the top. Cut text ends with an
                    // ellipsis, and LineLimit shows only lines that fit completely in the
                    // rectangle.
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags |= StringFormatFlags.LineLimit;
                    g.DrawString(text, font, newBrush, rectangle, format);
                }
            }
        }

        protected override void AddProperties()
        {
            // Clearing first stops repeated calls from stacking duplicate grid entries.
            PropertyBag.Properties.Clear();
            // The title entry is bound by name to Text, so grid edits go through the setter and
            // update both Name and Description.
            PropertyBag.Properties.Add(new Qframework.Common.Forms.PropertyGridUtilities.PropertySpec(Properties.Resources.Title,
                                                                nameof(Text),
                                                                typeof(string),
                                                                Steps.Design.Properties.Resources.Appearance,
                                                                Properties.Resources.GroupTitleDescription,
                                                                string.Empty));

            // Size is paired with its SizeF converter type and the base UITypeEditor, and defaults
            // to an empty size in the Layout group.
            PropertyBag.Properties.Add(new
                Qframework.Common.Forms.PropertyGridUtilities.PropertySpec(
                 Steps.Design.Properties.Resources.Size,
                 nameof(Size),
                 typeof(SizeF),
                 Steps.Design.Properties.Resources.Layout,
                 Properties.Resources.ArtifactSize,
                 SizeF.Empty,
                 typeof(System.Drawing.Design.UITypeEditor),
                 typeof(SizeFTypeConverter)));

            // Location follows the same pattern with the PointF converter and an empty point as
            // default.
            PropertyBag.Properties.Add(new
                Qframework.Common.Forms.PropertyGridUtilities.PropertySpec(
                 Steps.Design.Properties.Resources.Location,
                 nameof(Location),
                 typeof(PointF),
                 Steps.Design.Properties.Resources.Layout,
                 Properties.Resources.ArtifactLocation,
                 PointF.Empty,
                 typeof(System.Drawing.Design.UITypeEditor),
                 typeof(PointFTypeConverter)));
        }

        #endregion
    }

}
