using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;
using Fennorix.Windows.Controls.GraphDesign.UI;
using Qframework.Common.Forms.PropertyGridUtilities;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>
    /// A node of the graph: its place and size, text, colours, connectors, selection and drawing. Every shape starts
    /// with a connector on each side and each corner; a shape class adds or resets the ones it uses.
    /// </summary>
    [Serializable]
    public abstract class Shape
    {
        /// <summary>
        /// These three fields do not survive serialization. A deserialized shape needs Site set
        /// again, rebuilds its PropertyBag on first use, and gets a tracker when it is selected or
        /// painted.
        /// </summary>
        [NonSerialized]
        private IGraphSite _site;
        [NonSerialized]
        private ShapeTracker _shapeTracker;
        [NonSerialized]
        private PropertyBag _propertyBag;

        protected string mText;
        protected Font mFont = new Font(FontFamily.GenericSansSerif, 8.25f);
        /// <summary>
        /// A new shape is 100×50 at the origin until it is placed.
        /// </summary>
        private RectangleF _rectangle = new RectangleF(0, 0, 100, 50);
        private bool _isSelected;
        private SizeF _minSize = new SizeF(20, 20);
        private string _shapeKey;

        /// <summary>
        /// Eight connectors are added, one per side and one per corner. Derived constructors run
        /// after this one, so they can change these connectors.
        /// </summary>
        protected Shape()
        {
            foreach (ConnectorLocation location in new[] { ConnectorLocation.Left, ConnectorLocation.Top, ConnectorLocation.Right, ConnectorLocation.Bottom,
                                                           ConnectorLocation.TopLeft, ConnectorLocation.TopRight, ConnectorLocation.BottomLeft, ConnectorLocation.BottomRight })
            {
                Connectors.Add(this, location);
            }
        }

        public event MouseEventHandler MouseDown;

        /// <summary>
        /// Each instance gets a fresh id. Paste replaces the ids of copied shapes so they do not
        /// clash with the originals.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>The key the canvas registers this shape's class under; by default its step key.</summary>
        public string ShapeKey
        {
            // When no key is set, the key is worked out again on every read from the step
            // attribute or the type.
            get { return _shapeKey ?? DefaultShapeKey(GetType()); }
            set { _shapeKey = value; }
        }

        public IGraphSite Site
        {
            get { return _site; }
            set { _site = value; }
        }

        /// <summary>
        /// This is null when the site is not a GraphControl or is unset, so the ?. calls below then
        /// do nothing.
        /// </summary>
        public GraphControl GraphControl => _site as GraphControl;

        public IShapeContainer ParentShape { get; set; }

        public ConnectorCollection Connectors { get; } = new ConnectorCollection();

        public virtual string Text
        {
            get { return mText; }
            set
            {
                mText = value;
                GraphControl?.Invalidate();
            }
        }

        public virtual string ShapeName => GetType().Name;

        public virtual string ShapeDescription => string.Empty;

        public virtual string ShapeCategory => string.Empty;

        /// <summary>
        /// X, Y, Width, Height, Location and Size write the field directly. An override of
        /// Rectangle is not called when these setters are used, for example by Move.
        /// </summary>
        public float X
        {
            get { return _rectangle.X; }
            set { _rectangle.X = value; }
        }

        public float Y
        {
            get { return _rectangle.Y; }
            set { _rectangle.Y = value; }
        }

        public float Width
        {
            get { return _rectangle.Width; }
            set { _rectangle.Width = value; }
        }

        public float Height
        {
            get { return _rectangle.Height; }
            set { _rectangle.Height = value; }
        }

        public virtual RectangleF Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }

        public PointF Location
        {
            get { return _rectangle.Location; }
            set { _rectangle.Location = value; }
        }

        public SizeF Size
        {
            get { return _rectangle.Size; }
            set { _rectangle.Size = value; }
        }

        /// <summary>The smallest size the shape takes; setting it grows the shape to it.</summary>
        public SizeF MinSize
        {
            get { return _minSize; }
            set
            {
                // The shape only grows here. Lowering the minimum never shrinks the shape.
                _minSize = value;
                Width = Math.Max(Width, value.Width);
                Height = Math.Max(Height, value.Height);
            }
        }

        /// <summary>A shape a graph may hold only once (a start event).</summary>
        public bool Singleton { get; set; }

        public bool Resizable { get; set; } = true;

        public virtual bool ResizeOnTextChange => true;

        public Color NodeColor { get; set; } = Color.White;

        public Color BorderColor { get; set; } = Color.Black;

        public Color MarkerColor { get; set; } = Color.Black;

        public Color TextColor { get; set; } = Color.Black;

        /// <summary>A new brush in the text colour; the caller disposes it.</summary>
        public Brush TextBrush => new SolidBrush(TextColor);

        public float FontSize
        {
            get { return mFont.Size; }
            set { mFont = new Font(mFont.FontFamily, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // A new tracker is built from the current rectangle. Deselecting drops the
                // tracker.
                _shapeTracker = value ? CreateShapeTracker() : null;
            }
        }

        public ShapeTracker ShapeTracker => _shapeTracker;

        /// <summary>The shape's properties as the property grid shows them.</summary>
        public PropertyBag PropertyBag
        {
            get
            {
                // The bag is built once per instance. Values are read and written through public
                // properties whose name equals the property id. An id that matches no property
                // reads as null, and a set on it is ignored.
                if (_propertyBag == null)
                {
                    _propertyBag = new PropertyBag();
                    _propertyBag.GetValue += (sender, e) => e.Value = GetType().GetProperty(e.Property.Id)?.GetValue(this, null);
                    _propertyBag.SetValue += (sender, e) =>
                    {
                        GetType().GetProperty(e.Property.Id)?.SetValue(this, e.Value, null);
                        // The change is reported after the value is set, so handlers and the
                        // repaint see the new value.
                        GraphControl?.RaiseShapePropertyChanged(this);
                    };
                    AddProperties();
                }

                return _propertyBag;
            }
        }

        /// <summary>The shape's place and text as stored with a template.</summary>
        public virtual XmlDocument GraphicConfiguration
        {
            get
            {
                var doc = new XmlDocument();
                XmlElement root = doc.CreateElement("ShapeGraphicConfiguration");
                doc.AppendChild(root);
                // XmlConvert is culture-invariant, so the stored numbers read back the same in any
                // locale.
                root.SetAttribute("X", XmlConvert.ToString(X));
                root.SetAttribute("Y", XmlConvert.ToString(Y));
                root.SetAttribute("Width", XmlConvert.ToString(Width));
                root.SetAttribute("Height", XmlConvert.ToString(Height));
                return doc;
            }
            set
            {
                XmlElement root = value?.DocumentElement;
                // Only the X attribute is checked. Y, Width and Height are read as given.
                if (root == null || !root.HasAttribute("X")) return;
                X = XmlConvert.ToSingle(root.GetAttribute("X"));
                Y = XmlConvert.ToSingle(root.GetAttribute("Y"));
                Width = XmlConvert.ToSingle(root.GetAttribute("Width"));
                Height = XmlConvert.ToSingle(root.GetAttribute("Height"));
            }
        }

        /// <summary>The entries of the shape's context menu; the last one opens its properties.</summary>
        public virtual ToolStripItem[] MenuItems
        {
            get
            {
                return new ToolStripItem[]
                {
                    new GraphMenuItem(Fennorix.Windows.Controls.Resources.Delete, (s, e) => GraphControl?.Delete()),
                    new GraphMenuItem(Fennorix.Windows.Controls.Resources.Properties, OnShowStepProperties)
                };
            }
        }

        /// <summary>The image the toolbox shows for this shape class.</summary>
        public virtual Bitmap Thumbnail => null;

        /// <summary>The toolbox entry of this shape class, keyed by its step key (or its type when it has none).</summary>
        public virtual ShapeSummary GetStepSummary()
        {
            // The key comes from the class, not from this instance's ShapeKey, so every instance
            // of a class yields the same entry.
            return new ShapeSummary
            {
                ShapeKey = DefaultShapeKey(GetType()),
                ShapeName = ShapeName,
                Description = ShapeDescription,
                ShapeCategory = ShapeCategory,
                Thumbnail = Thumbnail,
                ShapeType = GetType()
            };
        }

        private static string DefaultShapeKey(Type type)
        {
            var attribute = (Attributes.FennorixStepAttribute)Attribute.GetCustomAttribute(type, typeof(Attributes.FennorixStepAttribute));
            // The step key goes through Guid, so differently written forms of one guid give the
            // same key. A step key that is not a guid throws here.
            return attribute != null ? new Guid(attribute.StepKey).ToString() : type.AssemblyQualifiedName;
        }

        public virtual void Initialize(object initializationInfo)
        {
        }

        protected virtual void AddProperties()
        {
        }

        protected virtual ShapeTracker CreateShapeTracker()
        {
            // The tracker holds a copy of the rectangle and does not follow later moves or
            // resizes. Paint therefore builds a new one.
            return new ShapeTracker(Site, Rectangle, Resizable);
        }

        /// <summary>Whether the shape takes a point (an empty rectangle) or lies inside a selection rectangle.</summary>
        protected virtual bool IsRectangleContained(RectangleF r)
        {
            // An empty rectangle acts as a point test; GetShapeAt passes one. A non-empty
            // rectangle must hold the whole shape.
            if (r.Width == 0 && r.Height == 0) return Rectangle.Contains(r.Location);
            return r.Contains(Rectangle);
        }

        public bool Hit(RectangleF r)
        {
            return IsRectangleContained(r);
        }

        protected virtual void OnShowStepProperties(object sender, EventArgs e)
        {
        }

        internal void ShowProperties()
        {
            OnShowStepProperties(this, EventArgs.Empty);
        }

        internal void RaiseMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        public void Move(float dx, float dy)
        {
            X += dx;
            Y += dy;
        }

        /// <summary>Takes the shape off its canvas with its connections.</summary>
        public void Delete()
        {
            foreach (Connector connector in Connectors)
            {
                // The loop runs over a copy, so Remove may change connector.Connections without
                // breaking the enumeration.
                foreach (Connection connection in connector.Connections.ToArray())
                {
                    connection.Remove();
                }
            }

            // The shape is removed only after its connections are gone.
            GraphControl?.Abstract.Shapes.Remove(this);
        }

        public List<Connection> GetInputConnections()
        {
            return GetConnections(c => c.To != null && c.To.BelongsTo == this);
        }

        public List<Connection> GetOutputConnections()
        {
            return GetConnections(c => c.From != null && c.From.BelongsTo == this);
        }

        /// <summary>Outgoing connections that are neither timeout nor error paths.</summary>
        public List<Connection> GetStandardOutputConnections()
        {
            return GetConnections(c => c.From != null && c.From.BelongsTo == this && !c.From.IsTimeOut && !c.From.IsError);
        }

        private List<Connection> GetConnections(Predicate<Connection> match)
        {
            var result = new List<Connection>();
            foreach (Connector connector in Connectors)
            {
                foreach (Connection connection in connector.Connections)
                {
                    // A connection is listed once even when several of this shape's connectors
                    // hold it. Inner connections are never included.
                    if (!connection.IsInnerConnection && match(connection) && !result.Contains(connection)) result.Add(connection);
                }
            }

            return result;
        }

        /// <summary>Draws the shape, its visible connectors and, when selected, its tracker.</summary>
        public virtual void Paint(Graphics g)
        {
            Draw(g);
            foreach (Connector connector in Connectors)
            {
                // Connectors that are hidden or have an undefined location are not drawn.
                // GetConnectorAt skips the same connectors, so what is drawn is what can be hit.
                if (!connector.Visible || connector.ConnectorLocation == ConnectorLocation.Undefined) continue;
                PointF p = connector.Location;
                // When several flags are set, timeout wins over error, and error wins over
                // default.
                using (var brush = new SolidBrush(connector.IsTimeOut ? Color.Orange : connector.IsError ? Color.Red : connector.IsDefault ? Color.Green : Color.SteelBlue))
                    g.FillEllipse(brush, p.X - 2.5f, p.Y - 2.5f, 5, 5);
            }

            if (IsSelected)
            {
                // The tracker is rebuilt on every paint so its frame matches moves and resizes
                // made since the shape was selected.
                _shapeTracker = CreateShapeTracker();
                _shapeTracker.Paint(g);
            }
        }

        protected virtual void Draw(Graphics g)
        {
            using (var brush = new SolidBrush(NodeColor))
                g.FillRectangle(brush, Rectangle);
            using (var pen = new Pen(BorderColor))
                g.DrawRectangle(pen, X, Y, Width, Height);
            DrawMultilineString(Text, Rectangle, mFont, g);
        }

        /// <summary>Writes text centred in a rectangle, wrapped and cut with an ellipsis.</summary>
        protected void DrawMultilineString(string text, RectangleF rectangle, Font font, Graphics g)
        {
            // Null or empty text draws nothing.
            if (string.IsNullOrEmpty(text)) return;
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            using (Brush brush = TextBrush)
                g.DrawString(text, font, brush, rectangle, format);
        }

        /// <summary>A vertical gradient of the node colour; the caller disposes it.</summary>
        protected Brush CreateBackgroundBrush()
        {
            RectangleF r = Rectangle;
            // A gradient brush cannot take a rectangle with zero or negative width or height, so
            // such a shape gets a solid fill.
            if (r.Width <= 0 || r.Height <= 0) return new SolidBrush(NodeColor);
            // The gradient is one unit taller at the top and at the bottom, so the fill stays
            // inside it and never reaches the point where the gradient tiles over again.
            return new LinearGradientBrush(new RectangleF(r.X, r.Y - 1, r.Width, r.Height + 2), Color.White, NodeColor, LinearGradientMode.Vertical);
        }
    }
}
