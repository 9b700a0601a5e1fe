using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>
    /// A point of a shape's outline where connections start or end. A connector without a name of its own is
    /// called after its role ("_TimeOut", "_Error", "_Default") or else after its location; connection messages
    /// store that name.
    /// </summary>
    [Serializable]
    public class Connector
    {
        private string _name;

        public Connector(Shape belongsTo, ConnectorLocation location, ConnectorDirection direction, bool allowMultipleConnections)
        {
            BelongsTo = belongsTo;
            ConnectorLocation = location;
            Direction = direction;
            AllowMultipleConnections = allowMultipleConnections;
        }

        public Shape BelongsTo { get; set; }
        public ConnectorLocation ConnectorLocation { get; set; }
        public ConnectorDirection Direction { get; set; }
        public bool AllowMultipleConnections { get; set; }
        public bool Visible { get; set; } = true;
        public List<Connection> Connections { get; } = new List<Connection>();

        public bool AllowTimeOut { get; set; }
        public bool IsTimeOut { get; set; }
        public bool AllowError { get; set; }
        public bool IsError { get; set; }
        public bool AllowDefault { get; set; }
        public bool IsDefault { get; set; }

        public string Name
        {
            get
            {
                // The order is own name, then time-out, error, default, then location. Setting
                // Name to null brings back the derived name.
                if (_name != null) return _name;
                if (IsTimeOut) return "_TimeOut";
                if (IsError) return "_Error";
                if (IsDefault) return "_Default";
                return ConnectorLocation.ToString();
            }
            set { _name = value; }
        }

        internal bool HasOwnName => _name != null;

        /// <summary>
        /// Any direction other than Out and Output accepts input, and AcceptsOutput below is the
        /// mirror of this.
        /// </summary>
        public bool AcceptsInput => Direction != ConnectorDirection.Out && Direction != ConnectorDirection.Output;

        public bool AcceptsOutput => Direction != ConnectorDirection.In && Direction != ConnectorDirection.Input;

        /// <summary>The connector's point on the canvas.</summary>
        public PointF Location
        {
            get
            {
                // BelongsTo must be set. The point follows the shape's current rectangle: for
                // (0,0,100,40), Left gives (0,20) and Bottom gives (50,40).
                RectangleF r = BelongsTo.Rectangle;
                switch (ConnectorLocation)
                {
                    case ConnectorLocation.Left: return new PointF(r.Left, r.Top + r.Height / 2);
                    case ConnectorLocation.Top:
                    case ConnectorLocation.North: return new PointF(r.Left + r.Width / 2, r.Top);
                    case ConnectorLocation.Right: return new PointF(r.Right, r.Top + r.Height / 2);
                    case ConnectorLocation.Bottom:
                    case ConnectorLocation.South: return new PointF(r.Left + r.Width / 2, r.Bottom);
                    case ConnectorLocation.TopLeft: return new PointF(r.Left, r.Top);
                    case ConnectorLocation.TopRight: return new PointF(r.Right, r.Top);
                    case ConnectorLocation.BottomLeft: return new PointF(r.Left, r.Bottom);
                    case ConnectorLocation.BottomRight: return new PointF(r.Right, r.Bottom);
                    // InnerTopLeft is a fixed 10 in from the corner, and any other location gives
                    // the centre.
                    case ConnectorLocation.InnerTopLeft: return new PointF(r.Left + 10, r.Top + 10);
                    default: return new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);
                }
            }
        }

        public List<Connection> GetOutputConnections()
        {
            // Connections holds both directions, so this picks out those that start at this
            // connector.
            return Connections.FindAll(c => c.From == this);
        }

        public List<Connection> GetInputConnections()
        {
            return Connections.FindAll(c => c.To == this);
        }

        /// <summary>Joins this connector to another with a new connection, which both of them hold.</summary>
        public Connection ConnectTo(Connector to)
        {
            // The site comes from the owning shape and is null without one. to must not be null.
            // Neither Direction nor AllowMultipleConnections is checked here.
            var connection = new Connection(BelongsTo?.Site) { From = this, To = to };
            Connections.Add(connection);
            to.Connections.Add(connection);
            return connection;
        }
    }
}
