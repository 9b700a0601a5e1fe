/*
 * Defines an annotation shape drawn as an open left bracket with its title written inside, backed
 * by a TextAnnotationConfiguration. Unlike the two data shapes, its four connectors are In rather
 * than InOut, ResizeOnTextChange is true, and setting Text updates Name but not Description. The
 * configuration's own Text field holds a second copy of the title: SaveConfiguration copies Text
 * into it after the base save, and OnConfigurationLoaded applies it back through the Text setter
 * after the base load. AddProperties builds the same title, size and location grid entries as the
 * other artifacts.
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
    [FennorixStepAttribute("9b557fe2-1b3e-435c-bd7f-029faeaa803a")]
    [System.Serializable()]
    public class TextAnnotation : StepDesignBase
    {
        #region Variables Declaration
        private const float HitTolerance = 5;
        private Bitmap _smallThumbnail = default;
        #endregion

        #region Constructors
        //Constructor
        public TextAnnotation()
            : base(new TextAnnotationConfiguration())
        {
            // The minimum box is 100 by 50. Resizable is not assigned here, so the base class
            // setting stays in effect.
            MinSize = new SizeF(100, 50);
            NodeColor = Color.Gray;
            FontSize = 11;

            // Every side gets an In connector, where the data shapes use InOut.
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.In, true);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.In, true);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.In, true);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.In, true);
        }
        #endregion

        #region Public Properties

        public override Bitmap StepThumbnail
        {
            get
            {
                // TextAnnotationSmall is loaded when no bitmap is cached or the cached one reports
                // pixel format 0 (Undefined). It is then reused.
                if (_smallThumbnail == null || (int)_smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Properties.Resources.TextAnnotationSmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get
            {
                return Properties.Resources.TextAnnotationDescription;
            }
        }

        public override string ShapeName
        {
            get
            {
                return Properties.Resources.TextAnnotation;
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
                // This returns true, where both data shapes return false.
                return true;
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
                // Each read copies Configuration.Name into mText before returning it.
                mText = Configuration.Name;
                return mText;
            }
            set
            {
                // Only base text and Name are updated. Description keeps its value, unlike in the
                // data shapes.
                base.Text = value;
                Configuration.Name = value;
            }
        }
        #endregion

        #region Public Methods

        public override Steps.Design.Forms.FrmStepBase GetConfigForm()
        {
            return new FrmArtifact();
        }
        #endregion

        #region Overrides Methods
        protected override void DrawStep(Graphics g)
        {
            DrawTextAnnotations(g);
        }

        private void DrawTextAnnotations(Graphics g)
        {
            var rectangle = Rectangle;
            // For a 100 by 50 box at (0,0), the bracket points are (0,0), (20,0), (0,50) and
            // (20,50). They give a 20-unit top arm, the left edge and a 20-unit bottom arm.
            PointF[] points =
            {
                new PointF(rectangle.X, rectangle.Y),
                new PointF(rectangle.X+20, rectangle.Y),
                new PointF(rectangle.X, rectangle.Bottom),
                new PointF(rectangle.X+20, rectangle.Bottom)
            };

            // This is one open figure. The second AddLine first joins (20,0) back to (0,0), which
            // retraces the top arm, and the third starts where the second ends, so no extra stroke
            // appears.
            GraphicsPath pathB = new GraphicsPath();
            pathB.AddLine(points[0], points[1]);
            pathB.AddLine(points[0], points[2]);
            pathB.AddLine(points[2], points[3]);

            // The pen is a 2-unit solid stroke in the border colour. The pen and the path are
            // disposed as soon as the bracket is drawn, before the text is written.
            Pen penB = new Pen(BorderColor, 2);
            penB.DashStyle = DashStyle.Solid;

            g.DrawPath(penB, pathB);
            pathB.Dispose();
            penB.Dispose();

            // The text area is the full box shrunk by 5 on every side. A 100 by 50 box at (0,0)
            // gives (5,5,90,40), drawn with the base font mFont.
            RectangleF rf = new RectangleF(Rectangle.Location, Rectangle.Size);
            rf.Inflate(-5, -5);
            DrawTitle(Text, rf, mFont, g);
        }

        private void DrawTitle(string text, RectangleF rectangle, Font font, Graphics g)
        {
            using (StringFormat format = new StringFormat())
            {
                using (Brush newBrush = TextBrush)
                {
                    // The title is centred horizontally, starts at the top, ends in an ellipsis
                    // when cut, and shows only lines that fit whole.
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
            // Clearing first keeps repeated calls from duplicating grid entries.
            PropertyBag.Properties.Clear();
            // Grid title edits go through the Text setter, which changes Name, and the next save
            // also copies the title into the configuration's Text.
            PropertyBag.Properties.Add(new Qframework.Common.Forms.PropertyGridUtilities.PropertySpec(Properties.Resources.Title,
                                                                nameof(Text),
                                                                typeof(string),
                                                                Steps.Design.Properties.Resources.Appearance,
                                                                Properties.Resources.GroupTitleDescription,
                                                                string.Empty));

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

        public override void SaveConfiguration()
        {
            // The base save runs first. The cast with as expects Configuration to be the
            // TextAnnotationConfiguration passed to the constructor; any other type makes the
            // assignment throw NullReferenceException.
            base.SaveConfiguration();
            //Save Specific Configuration
            (Configuration as TextAnnotationConfiguration).Text = Text;
        }

        protected override void OnConfigurationLoaded()
        {
            // After the base load, a non-null saved Text is applied through the setter, which also
            // writes it to Name. An empty string is non-null and so clears the title, while null
            // leaves Name as it is.
            base.OnConfigurationLoaded();
            //Load Specific Configuration

            string text = ((TextAnnotationConfiguration)Configuration).Text;

            if (text != null)
            {
                Text = text;
            }
        }
        #endregion
    }

}
