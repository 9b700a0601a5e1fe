using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace Fennorix.Windows.Controls.GraphDesign.UndoRedoActions
{
    /// <summary>A property of a shape set from one value to another, found by its name.</summary>
    public class ChangeGenericPropertyAction<TShape, TValue> : IUndoRedoAction
    {
        private readonly TShape _shape;
        private readonly PropertyInfo _property;
        private readonly TValue _oldValue;
        private readonly TValue _newValue;

        public ChangeGenericPropertyAction(TShape shape, string propertyName, TValue oldValue, TValue newValue)
        {
            _shape = shape;
            // Looked up on the static type TShape; a name it lacks gives null here, and Undo and
            // Redo then throw.
            _property = typeof(TShape).GetProperty(propertyName);
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public void Undo()
        {
            _property.SetValue(_shape, _oldValue, null);
        }

        public void Redo()
        {
            _property.SetValue(_shape, _newValue, null);
        }
    }

    /// <summary>Shapes moved by one offset.</summary>
    public class MoveShapesAction : IUndoRedoAction
    {
        private readonly List<Shape> _shapes;
        private readonly SizeF _offset;

        public MoveShapesAction(IEnumerable<Shape> shapes, SizeF offset)
        {
            // Copied, so later changes to the caller's sequence do not change which shapes move.
            _shapes = new List<Shape>(shapes);
            _offset = offset;
        }

        public void Undo()
        {
            // Undo moves by the negated offset, so Undo after Redo returns each shape to where it
            // was.
            foreach (Shape shape in _shapes) shape.Move(-_offset.Width, -_offset.Height);
        }

        public void Redo()
        {
            foreach (Shape shape in _shapes) shape.Move(_offset.Width, _offset.Height);
        }
    }

    /// <summary>A shape resized from one rectangle to another.</summary>
    public class ResizeShapeAction : IUndoRedoAction
    {
        private readonly Shape _shape;
        private readonly RectangleF _oldRectangle;
        private readonly RectangleF _newRectangle;

        public ResizeShapeAction(Shape shape, RectangleF oldRectangle, RectangleF newRectangle)
        {
            _shape = shape;
            _oldRectangle = oldRectangle;
            _newRectangle = newRectangle;
        }

        public void Undo()
        {
            // The whole rectangle is restored, position and size together.
            _shape.Rectangle = _oldRectangle;
        }

        public void Redo()
        {
            _shape.Rectangle = _newRectangle;
        }
    }

    /// <summary>Shapes added to a graph, or taken off it (with their connections), as one change.</summary>
    public class ShapesAction : IUndoRedoAction
    {
        private readonly ShapeCollection _graph;
        private readonly List<Shape> _shapes;
        private readonly List<Connection> _connections = new List<Connection>();
        private readonly bool _added;

        public ShapesAction(ShapeCollection graph, IEnumerable<Shape> shapes, bool added)
        {
            _graph = graph;
            _shapes = new List<Shape>(shapes);
            _added = added;
            // The connections are captured now, while the shapes are still connected, because
            // removing the shapes in Apply detaches them.
            _connections.AddRange(new ShapeCollection(_shapes).GetConnections());
        }

        public void Undo()
        {
            Apply(!_added);
        }

        public void Redo()
        {
            Apply(_added);
        }

        private void Apply(bool add)
        {
            foreach (Shape shape in _shapes)
            {
                // The Contains check keeps a repeated add from putting a shape in twice.
                if (add && !_graph.Contains(shape)) _graph.Add(shape);
                if (!add) _graph.Remove(shape);
            }

            foreach (Connection connection in _connections)
            {
                if (add)
                {
                    // A connection is reattached only when both of its ends are in the graph
                    // again; the Contains checks keep it from being listed twice on an end.
                    if (_graph.Contains(connection.From.BelongsTo) && _graph.Contains(connection.To.BelongsTo))
                    {
                        if (!connection.From.Connections.Contains(connection)) connection.From.Connections.Add(connection);
                        if (!connection.To.Connections.Contains(connection)) connection.To.Connections.Add(connection);
                    }
                }
                else
                {
                    connection.Remove();
                }
            }
        }
    }

    /// <summary>A connection drawn, or deleted.</summary>
    public class ConnectionAction : IUndoRedoAction
    {
        private readonly Connection _connection;
        private readonly bool _added;

        public ConnectionAction(Connection connection, bool added)
        {
            _connection = connection;
            _added = added;
        }

        public void Undo()
        {
            Apply(!_added);
        }

        public void Redo()
        {
            Apply(_added);
        }

        private void Apply(bool add)
        {
            if (add)
            {
                // Undo and Redo alternate, so an add here always follows a remove of the same
                // connection.
                _connection.From.Connections.Add(_connection);
                _connection.To.Connections.Add(_connection);
            }
            else
            {
                _connection.Remove();
            }
        }
    }
}
