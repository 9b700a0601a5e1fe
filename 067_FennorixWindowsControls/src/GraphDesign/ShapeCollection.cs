using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fennorix.Windows.Controls.GraphDesign.UI;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>The shapes of one graph; a shape is found by its id or its class.</summary>
    [Serializable]
    public class ShapeCollection : List<Shape>
    {
        public ShapeCollection()
        {
        }

        public ShapeCollection(IEnumerable<Shape> shapes) : base(shapes)
        {
        }

        /// <summary>The shape with that id, or null.</summary>
        public Shape this[Guid id] => Find(s => s.Id == id);

        /// <summary>The shapes of that class or a class derived from it.</summary>
        public List<Shape> this[Type type] => FindAll(type.IsInstanceOfType);

        /// <summary>The smallest rectangle holding every shape.</summary>
        public RectangleF ShapesRectangle
        {
            get
            {
                if (Count == 0) return RectangleF.Empty;
                float left = this.Min(s => s.X), top = this.Min(s => s.Y);
                float right = this.Max(s => s.X + s.Width), bottom = this.Max(s => s.Y + s.Height);
                return new RectangleF(left, top, right - left, bottom - top);
            }
        }

        public PointF GetUpperLeftCorner()
        {
            return ShapesRectangle.Location;
        }

        /// <summary>Moves every shape by the step from one point to another.</summary>
        public void RelocateShapesCoordinates(PointF from, PointF to)
        {
            foreach (Shape shape in this)
            {
                shape.Move(to.X - from.X, to.Y - from.Y);
            }
        }

        /// <summary>Puts the shapes on a canvas; with reset, each gets a new id.</summary>
        public void InitShapes(GraphControl graphControl, bool reset)
        {
            foreach (Shape shape in this)
            {
                shape.Site = graphControl;
                if (reset) shape.Id = Guid.NewGuid();
                foreach (Connector connector in shape.Connectors)
                    foreach (Connection connection in connector.Connections)
                        connection.Site = graphControl;
            }
        }

        /// <summary>Every connection between the shapes, once each.</summary>
        public List<Connection> GetConnections()
        {
            var result = new List<Connection>();
            foreach (Shape shape in this)
                foreach (Connector connector in shape.Connectors)
                    foreach (Connection connection in connector.Connections)
                        if (!result.Contains(connection)) result.Add(connection);
            return result;
        }

        public void Paint(Graphics g)
        {
            foreach (Connection connection in GetConnections())
            {
                connection.Paint(g);
            }

            foreach (Shape shape in this)
            {
                shape.Paint(g);
            }
        }
    }
}
