/*
 * Defines a fixed-size designer shape drawn as a cylinder, backed by a
 * DataStoreReferenceConfiguration. The constructor sets a 60 by 50 minimum, colour and font, adds
 * one in-and-out connector per side and turns off resizing. Text reads the configuration's Name,
 * and writing it overwrites both Name and Description. DrawStep draws a top ellipse, three lower
 * half-arcs and two side walls at fixed offsets from the top, and AddProperties rebuilds the
 * title, size and location grid entries.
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
    [FennorixStepAttribute("b7f78a18-ad4b-43cc-b492-8c0a5ae4f7a6")]
    [System.Serializable()]
    public class DataStoreReference : StepDesignBase
    {
        #region Variable Declaration
        private const float HitTolerance = 5;
        private Bitmap _smallThumbnail = default;
        #endregion

        #region Constructors
        //Default Constructor
        public DataStoreReference()
            : base(new DataStoreReferenceConfiguration())
        {
            // The minimum box is 60 by 50. The drawing below uses fixed offsets of 7, 14, 40 and
            // 45 units from the top edge.
            MinSize = new SizeF(60, 50);
            NodeColor = Color.Gray;
            FontSize = 11;
            // Four connectors are added, one per side, each taking links in both directions.
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.InOut, true);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.InOut, true);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.InOut, true);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.InOut, true);
            Resizable = false;
        }
        #endregion

        #region Public Properties

        public override Bitmap StepThumbnail
        {
            get
            {
                // DataStoreSmall is loaded into the cache when the cache is empty or its pixel
                // format reads 0 (Undefined). Later calls return the cached bitmap.
                if (_smallThumbnail == null || (int)_smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Properties.Resources.DataStoreSmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get
            {
                return Properties.Resources.DataStoreReferenceDescription;
            }
        }

        public override string ShapeName
        {
            get
            {
                return Properties.Resources.DataStoreReference;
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
                // mText is refreshed from Configuration.Name on every read before it is returned.
                mText = Configuration.Name;
                return mText;
            }
            set
            {
                // The same value is written to base text, Name and Description, in that order.
                base.Text = value;
                Configuration.Name = value;
                Configuration.Description = value;
            }
        }
        #endregion

        #region Public Methods

        public override Steps.Design.Forms.FrmStepBase GetConfigForm()
        {
            // The shape shares the FrmArtifact configuration form with the other artifact shapes.
            return new FrmArtifact();
        }
        #endregion

        #region Overrides Methods
        protected override void DrawStep(Graphics g)
        {
            DrawDataStoreReference(g);
        }

        private void DrawDataStoreReference(Graphics g)
        {
            var rectangle = Rectangle;
            GraphicsPath pathB = new GraphicsPath();

            Pen penB = new Pen(BorderColor, 2);
            penB.DashStyle = DashStyle.Solid;

            // Each ellipse band is the full width and Height - 40 tall. For a 60 by 50 box at
            // (0,0), r1 is (0,0,60,10), the lid of the cylinder.
            RectangleF r1 = new RectangleF(rectangle.X,rectangle.Y,rectangle.Width,rectangle.Height-40);
            g.DrawEllipse(penB, r1);
            RectangleF r2 = new RectangleF(rectangle.X, rectangle.Y+7, rectangle.Width, rectangle.Height - 40);
            // GDI+ measures angles clockwise from the x-axis with y pointing down, so a sweep of
            // 180 from 0 draws the lower half of each ellipse. r2 and r3, at 7 and 14 units down,
            // form two bands under the lid.
            g.DrawArc(penB, r2,0,180);
            RectangleF r3 = new RectangleF(rectangle.X, rectangle.Y + 14, rectangle.Width, rectangle.Height - 40);
            g.DrawArc(penB, r3, 0, 180);
            // r4 starts 40 units down and is Height - 40 tall, so its lower arc always ends at the
            // box bottom. At height 50 it spans y+40 to y+50.
            RectangleF r4 = new RectangleF(rectangle.X, rectangle.Y + 40, rectangle.Width, rectangle.Height - 40);
            g.DrawArc(penB, r4, 0, 180);
            // The side walls run from 4 to 45 units below the top. At height 50 they start 1 unit
            // above r1's centre line (y+5) and end on r4's centre line (y+45), where the bottom
            // arc's ends lie.
            g.DrawLine(penB,r1.X,r1.Y+4,r1.X,r1.Y+45);
            g.DrawLine(penB, r1.Right, r1.Y + 4, r1.Right, r1.Y + 45);

            pathB.Dispose();
            penB.Dispose();
        }

        private void DrawGroupTitle(string text, RectangleF rectangle, Font font, Graphics g)
        {
            using (StringFormat format = new StringFormat())
            {
                using (Brush newBrush = TextBrush)
                {
                    // The layout matches DrawTitle in the other two shapes: centred, top-aligned,
                    // ellipsis trimming and whole lines only.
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
            // The grid is rebuilt from an empty list, so each call leaves exactly three entries.
            PropertyBag.Properties.Clear();
            // Title edits from the grid pass through the Text setter, so they overwrite both Name
            // and Description.
            PropertyBag.Properties.Add(new Qframework.Common.Forms.PropertyGridUtilities.PropertySpec(Properties.Resources.Title,
                                                                nameof(Text),
                                                                typeof(string),
                                                                Steps.Design.Properties.Resources.Appearance,
                                                                Properties.Resources.GroupTitleDescription,
                                                                string.Empty));

            // Size and Location sit under Layout, each with its float type's converter and an
            // empty default value.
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
