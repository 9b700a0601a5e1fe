/*
 * Shows a BPMN group artifact: a dash-dot rounded outline with a title at the top and no fill. A
 * single-point click selects the group only when it lands in a 5-unit band around the border or on
 * a tracker grip. Clicks in the interior therefore fall through, while a rubber-band selection
 * must enclose the whole group. GroupShapeTracker uses the same HitBordersWithTolerance test for
 * its own hit results. The title is kept in the configuration's Description, and the property grid
 * shows only title, size and location.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Fennorix.Bpmn.Configuration.Artifacts;
using Fennorix.Bpmn.Design.Artifacts.Forms;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Design;
using Fennorix.Steps.Design.Forms;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Windows.Controls.GraphDesign.UndoRedoActions;
using Fennorix.Windows.Controls.GraphDesign.Forms.PropertyGridUtilities;
using Qframework.Common;
using Qframework.Common.Forms.PropertyGridUtilities;

namespace Fennorix.Bpmn.Design.Artifacts
{
    [Serializable]
    [FennorixStep("1BA9F5C0-93A0-460B-8F8B-62B2F696B247")]
    public class Group : StepDesignBase
    {
        /// <summary>
        /// Used both as the half-width of the border hit band and as the corner inset in DrawGroup.
        /// </summary>
        private const float HitTolerance = 5.0F;
        /// <summary>
        /// Cached per instance. It is reloaded when null or when its PixelFormat reads as 0.
        /// </summary>
        private Bitmap _smallThumbnail;

        public Group()
            : base(new GroupConfiguration())
        {
            MinSize = new SizeF(100, 100);
            NodeColor = Color.Gray;
            FontSize = 11f;
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                if ((_smallThumbnail == null) || (_smallThumbnail.PixelFormat == 0))
                {
                    _smallThumbnail = Resources.GroupSmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.GroupDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.Group; }
        }

        public override string ShapeCategory
        {
            get { return Resources.Artifacts; }
        }

        public override bool ResizeOnTextChange
        {
            get { return false; }
        }

        /// <summary>
        /// The getter copies Description into mText on every read, so the configuration is the
        /// source of the title. The setter updates both the base text and Description.
        /// </summary>
        public override string Text
        {
            get
            {
                mText = Configuration.Description;
                return mText;
            }
            set
            {
                base.Text = value;
                Configuration.Description = value;
            }
        }

        public override FrmStepBase GetConfigForm()
        {
            return new FrmGroup();
        }

        /// <summary>
        /// A zero-size rectangle means a point click. That click is accepted on the border band or
        /// on a tracker hit. Any other rectangle must fully contain the group to select it.
        /// </summary>
        protected override bool IsRectangleContained(RectangleF r)
        {
            //if the selected area is a point
            if ((r.Width == 0) && (r.Height == 0))
            {
                //if the point is contained on the borders of the shape
                if (HitBordersWithTolerance(Rectangle, r.Location))
                    return true;
                //if it hits the tracker
                if (ShapeTracker != null)
                {
                    // GroupShapeTracker returns grip coordinates in -1..1, (0,0) for the border
                    // band, and (-2,-2) for a miss. This range check therefore accepts everything
                    // except a miss.
                    Point hitTest = ShapeTracker.Hit(r.Location);
                    if ((hitTest.X >= -1 && hitTest.X <= 1) && (hitTest.Y >= -1 && hitTest.Y <= 1))
                        return true;
                }
                return false;
            }
            return r.Contains(Rectangle);
        }

        /// <summary>
        /// Creates a rectangle with the specified tolerance around the hot borders of the shape,
        /// then verifies if the user clicked on it
        /// </summary>
        /// <param name="shapeRectangle"></param>
        /// <param name="point">Point to check if inside one of the four hot recatangles</param>
        /// <returns></returns>
        internal static bool HitBordersWithTolerance(RectangleF shapeRectangle, PointF point)
        {
            // Builds four bands, each 2*HitTolerance thick, that overlap at the corners. For a
            // shape at (10,10) sized 100x50: the top band covers X 5..115 and Y 5..15, and the
            // right band covers X 105..115 and Y 5..65. The centre point (60,35) is in no band, so
            // the method returns false.
            var up = new RectangleF(shapeRectangle.X - HitTolerance, shapeRectangle.Y - HitTolerance, shapeRectangle.Width + 2 * HitTolerance,  HitTolerance + HitTolerance);
            if (up.Contains(point))
                return true;
            var right = new RectangleF(shapeRectangle.X + shapeRectangle.Width - HitTolerance,  shapeRectangle.Y - HitTolerance,  HitTolerance + HitTolerance,shapeRectangle.Height + 2 * HitTolerance);
            if (right.Contains(point))
                return true;
            var down = new RectangleF(shapeRectangle.X - HitTolerance, shapeRectangle.Y + shapeRectangle.Height - HitTolerance, shapeRectangle.Width + 2 * HitTolerance, HitTolerance + HitTolerance);
            if (down.Contains(point))
                return true;
            var left = new RectangleF(shapeRectangle.X - HitTolerance, shapeRectangle.Y - HitTolerance , HitTolerance + HitTolerance, shapeRectangle.Height + 2 * HitTolerance);
            if (left.Contains(point))
                return true;
            return false;
        }

        /// <summary>
        /// Supplies the group-specific tracker, so grip and border hits follow the same band rule
        /// as IsRectangleContained.
        /// </summary>
        protected override ShapeTracker CreateShapeTracker()
        {
            return new GroupShapeTracker(Site, Rectangle, Resizable);
        }

        protected override void DrawStep(Graphics g)
        {
            DrawGroup(g);
        }

        /// <summary>
        /// Uses the same rounded-corner construction as the call activity outline, with
        /// HitTolerance (5) as the inset. The path is only stroked, 2 units wide and dash-dot in
        /// BorderColor, so shapes inside the group stay visible.
        /// </summary>
        private void DrawGroup(Graphics g)
        {
            float curveOffset = 5F / 3F;
            RectangleF r = Rectangle;
            PointF[] points = new PointF[] 
            {                    
                new PointF(r.X + HitTolerance, r.Y),
                new PointF(r.Right - HitTolerance, r.Y),
                new PointF(r.Right - curveOffset, r.Y + curveOffset),    //CURVE
                new PointF(r.Right, r.Y + HitTolerance),
                new PointF(r.Right, r.Bottom - HitTolerance),
                new PointF(r.Right - curveOffset, r.Bottom - curveOffset),   //CURVE
                new PointF(r.Right - HitTolerance, r.Bottom),
                new PointF(r.X + HitTolerance, r.Bottom),
                new PointF(r.X + curveOffset, r.Bottom - curveOffset),  //CURVE
                new PointF(r.X, r.Bottom - HitTolerance),
                new PointF(r.X, r.Y + HitTolerance),
                new PointF(r.X + curveOffset, r.Y + curveOffset) //CURVE
            };
            GraphicsPath p = new GraphicsPath();
            p.AddLine(points[0], points[1]);
            p.AddCurve(new PointF[] { points[1], points[2], points[3] }, 1f);
            p.AddLine(points[3], points[4]);
            p.AddCurve(new PointF[] { points[4], points[5], points[6] }, 1f);
            p.AddLine(points[6], points[7]);
            p.AddCurve(new PointF[] { points[7], points[8], points[9] }, 1f);
            p.AddLine(points[9], points[10]);
            p.AddCurve(new PointF[] { points[10], points[11], points[0] }, 1f);
            var borderPen = new Pen(BorderColor, 2.0F);
            borderPen.DashStyle = DashStyle.DashDot;
            g.DrawPath(borderPen, p);
            p.Dispose();
            borderPen.Dispose();

            //DrawtheText
            var textRectangle = new RectangleF(Rectangle.Location, Rectangle.Size);
            // Moves the title 5 units in from the outline.
            textRectangle.Inflate(-5f, -5f);
            DrawGroupTitle(Text, textRectangle, mFont, g);
        }

        /// <summary>
        /// Centres the title horizontally at the top. LineLimit keeps only whole lines that fit,
        /// and an ellipsis marks text that was cut.
        /// </summary>
        private void DrawGroupTitle(string text, RectangleF rectangle, Font font, Graphics g)
        {
            using (StringFormat sf = new StringFormat())
            {
                using (Brush b = TextBrush)
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Near;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    sf.FormatFlags |= StringFormatFlags.LineLimit;
                    g.DrawString(text, font, b, rectangle, sf);
                }
            }
        }

        /// <summary>
        /// The list is cleared first, so only these three entries appear. Each one binds by name to
        /// the Text, Size or Location property.
        /// </summary>
        protected override void AddProperties()
        {
            PropertyBag.Properties.Clear();

            PropertyBag.Properties.Add(new PropertySpec(Resources.Title, "Text", typeof(string),
                                                            Steps.Design.Properties.Resources.Appearance, Resources.GroupTitleDescription,
                                                            string.Empty));
            PropertyBag.Properties.Add(new PropertySpec(Steps.Design.Properties.Resources.Size, "Size",
                                                            typeof (SizeF),
                                                            Steps.Design.Properties.Resources.Layout,
                                                            Resources.ArtifactSize, SizeF.Empty,
                                                            typeof (UITypeEditor),
                                                            typeof (SizeFTypeConverter)));
            PropertyBag.Properties.Add(new PropertySpec(Steps.Design.Properties.Resources.Location, "Location",
                                                            typeof (PointF),
                                                            Steps.Design.Properties.Resources.Layout,
                                                            Resources.ArtifactLocation,
                                                            PointF.Empty, typeof (UITypeEditor), typeof (PointFTypeConverter)));
        }

    }

    /// <summary>
    /// Tracker for Group. It reports a hit only on a grip or the border band, not in the interior.
    /// </summary>
    [Serializable]
    internal class GroupShapeTracker : ShapeTracker
    {
        internal GroupShapeTracker(Windows.Controls.GraphDesign.Interfaces.IGraphSite site, RectangleF rectangle, bool resizable)
            : base(site, rectangle, resizable)
        {
        }

        #region >>> ShapeTracker members <<<

        /// <summary>
        /// Return a Point indicating where the point lays on
        /// the tracker grips. (0,0) if inside.
        /// </summary>
        /// <param name="p"> Point to test</param>
        /// <returns>Point (-values, +values) or (0, 0) if inside.</returns>
        public override Point Hit(PointF p)
        {
            //First check the gritpoints for the selected shape
            if (Resizable)
            {
                // Checks the eight grips around the shape, skipping (0,0), and returns the first
                // grip whose rectangle contains the point. This runs only when the shape is
                // resizable.
                for (int x = -1; x <= 1; x++)
                    for (int y = -1; y <= 1; y++)
                    {
                        // No zero case
                        if (x == 0 && y == 0)
                            continue;
                        Point gripPoint = new Point(x, y);
                        RectangleF rr = Grip(gripPoint);
                        if (rr.Contains(p))
                            return gripPoint;
                    }
            }
            // A point in the border band gives (0,0). Any other point, including one inside the
            // group, gives (-2,-2), which IsRectangleContained treats as a miss.
            if (Group.HitBordersWithTolerance(Rectangle, p))
                return new Point(0, 0);
            return new Point(-2, -2);
        }

        #endregion
    }
}
