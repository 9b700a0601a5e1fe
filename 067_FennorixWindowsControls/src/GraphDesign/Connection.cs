using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>
    /// A line from one connector to another. Its drawing settings (path, end, text, visibility, insertion points)
    /// are stored as its graphic configuration XML.
    /// </summary>
    [Serializable]
    public class Connection
    {
        /// <summary>
        /// The site is not serialized, so a deserialized connection has no site until Site is set.
        /// </summary>
        [NonSerialized]
        private IGraphSite _site;
        private readonly List<PointF> _insertionPoints = new List<PointF>();

        public Connection()
        {
        }

        public Connection(IGraphSite site)
        {
            _site = site;
        }

        public Guid Id { get; set; } = Guid.NewGuid();
        public Connector From { get; set; }
        public Connector To { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public bool IsInnerConnection { get; set; }
        public bool IsAssociation { get; set; }
        public bool IsSelected { get; set; }
        public ConnectionEnd LineEnd { get; set; } = ConnectionEnd.Arrow;
        public LinePathStyle LinePath { get; set; } = LinePathStyle.Rectangular;

        public IGraphSite Site
        {
            get { return _site; }
            set { _site = value; }
        }

        /// <summary>
        /// This is the live list, not a copy, so changes to it show in GetPath and in the XML.
        /// </summary>
        public IList<PointF> InsertionPoints => _insertionPoints;

        public void AddConnectionPoint(PointF point, int index)
        {
            // An index past the end appends: index 5 with 2 points inserts at 2. A negative index
            // throws.
            _insertionPoints.Insert(Math.Min(index, _insertionPoints.Count), point);
        }

        public XmlDocument GraphicConfiguration
        {
            get
            {
                // A new document is built on each read, so editing it does not change the
                // connection.
                var doc = new XmlDocument();
                XmlElement root = doc.CreateElement("ConnectionGraphicConfiguration");
                doc.AppendChild(root);
                root.SetAttribute("LinePath", LinePath.ToString());
                root.SetAttribute("LineEnd", LineEnd.ToString());
                root.SetAttribute("Visible", XmlConvert.ToString(Visible));
                root.SetAttribute("IsInnerConnection", XmlConvert.ToString(IsInnerConnection));
                root.SetAttribute("IsAssociation", XmlConvert.ToString(IsAssociation));
                // A null Text is written as empty and reads back as an empty string.
                root.SetAttribute("Text", Text ?? string.Empty);
                XmlElement points = doc.CreateElement("InsertionPoints");
                root.AppendChild(points);
                foreach (PointF p in _insertionPoints)
                {
                    XmlElement point = doc.CreateElement("Point");
                    // Invariant culture keeps '.' as the decimal separator whatever the machine's
                    // culture, and the setter parses the same way.
                    point.SetAttribute("X", p.X.ToString(CultureInfo.InvariantCulture));
                    point.SetAttribute("Y", p.Y.ToString(CultureInfo.InvariantCulture));
                    points.AppendChild(point);
                }

                return doc;
            }
            set
            {
                XmlElement root = value?.DocumentElement;
                // A null document, or one without a root element, leaves the connection unchanged.
                if (root == null) return;
                // A missing attribute keeps the current value. An unknown enum name throws.
                if (root.HasAttribute("LinePath")) LinePath = (LinePathStyle)Enum.Parse(typeof(LinePathStyle), root.GetAttribute("LinePath"));
                if (root.HasAttribute("LineEnd")) LineEnd = (ConnectionEnd)Enum.Parse(typeof(ConnectionEnd), root.GetAttribute("LineEnd"));
                if (root.HasAttribute("Visible")) Visible = XmlConvert.ToBoolean(root.GetAttribute("Visible"));
                if (root.HasAttribute("IsInnerConnection")) IsInnerConnection = XmlConvert.ToBoolean(root.GetAttribute("IsInnerConnection"));
                if (root.HasAttribute("IsAssociation")) IsAssociation = XmlConvert.ToBoolean(root.GetAttribute("IsAssociation"));
                if (root.HasAttribute("Text")) Text = root.GetAttribute("Text");
                // The points are always replaced, so a document without InsertionPoints clears
                // them.
                _insertionPoints.Clear();
                XmlElement points = root["InsertionPoints"];
                if (points != null)
                {
                    // Every child of InsertionPoints must be an element, or the cast throws. An
                    // empty or missing X or Y makes float.Parse throw.
                    foreach (XmlElement p in points.ChildNodes)
                    {
                        _insertionPoints.Add(new PointF(float.Parse(p.GetAttribute("X"), CultureInfo.InvariantCulture),
                                                        float.Parse(p.GetAttribute("Y"), CultureInfo.InvariantCulture)));
                    }
                }
            }
        }

        /// <summary>The points the line passes through, from its start to its end.</summary>
        public PointF[] GetPath()
        {
            // From and To must be set. Paint and Hit check this before calling.
            var path = new List<PointF> { From.Location };
            // Any insertion points override the style: the line runs through them in order in
            // straight segments. Styles other than these three, with no points, draw a straight
            // line.
            if (LinePath == LinePathStyle.Composite || _insertionPoints.Count > 0)
            {
                path.AddRange(_insertionPoints);
            }
            else if (LinePath == LinePathStyle.Rectangular || LinePath == LinePathStyle.Vertical)
            {
                PointF a = From.Location, b = To.Location;
                // A vertical route leaves the start up or down. From (0,0) to (100,50) it bends at
                // (0,50); otherwise it bends at (100,0).
                bool vertical = LinePath == LinePathStyle.Vertical || From.ConnectorLocation == ConnectorLocation.Top || From.ConnectorLocation == ConnectorLocation.Bottom;
                // Ends already in line need no bend.
                if (Math.Abs(a.X - b.X) > 4 && Math.Abs(a.Y - b.Y) > 4) path.Add(vertical ? new PointF(a.X, b.Y) : new PointF(b.X, a.Y));
            }

            path.Add(To.Location);
            return path.ToArray();
        }

        public void Paint(Graphics g)
        {
            if (!Visible || From == null || To == null) return;
            // A selected line is drawn blue and 2 wide, any other black and 1 wide.
            using (var pen = new Pen(IsSelected ? Color.Blue : Color.Black, IsSelected ? 2 : 1))
            {
                if (IsAssociation) pen.DashStyle = DashStyle.Dot;
                // Both Arrow and OutputAnchor ends get the arrow cap.
                if (LineEnd == ConnectionEnd.Arrow || LineEnd == ConnectionEnd.OutputAnchor) pen.CustomEndCap = new AdjustableArrowCap(4, 5);
                PointF[] path = GetPath();
                g.DrawLines(pen, path);
                if (!string.IsNullOrEmpty(Text))
                {
                    // The text sits on the middle point of the path. With three points that is the
                    // bend; with two, path[1] is the end point.
                    PointF middle = path[path.Length / 2];
                    using (var font = new Font(FontFamily.GenericSansSerif, 8f))
                        g.DrawString(Text, font, Brushes.Black, middle);
                }
            }
        }

        /// <summary>Whether a point lies within a few pixels of the line.</summary>
        public bool Hit(PointF p)
        {
            if (!Visible || From == null || To == null) return false;
            PointF[] path = GetPath();
            for (int i = 0; i < path.Length - 1; i++)
            {
                // A point within 4 units of any segment counts as a hit.
                if (DistanceToSegment(p, path[i], path[i + 1]) <= 4) return true;
            }

            return false;
        }

        private static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float lengthSquared = dx * dx + dy * dy;
            // t projects p onto the segment, clamped to [0,1] so the nearest point stays on it. A
            // zero-length segment uses its start. With a=(0,0), b=(10,0) and p=(15,3), t=1 and the
            // nearest point is (10,0).
            float t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared));
            var nearest = new PointF(a.X + t * dx, a.Y + t * dy);
            return (float)Math.Sqrt(RectangularPainter.SquareDistance(p, nearest));
        }

        /// <summary>Takes the connection off both its connectors.</summary>
        public void Remove()
        {
            // A missing end is skipped. Removing from a list that does not hold this connection
            // does nothing.
            From?.Connections.Remove(this);
            To?.Connections.Remove(this);
        }
    }
}
