using System;
using System.Collections.Generic;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>A shape's connectors. Adding at an outline location a connector already takes gives back that one,
    /// set to the new direction.</summary>
    [Serializable]
    public class ConnectorCollection : List<Connector>
    {
        public Connector Add(Shape owner, ConnectorLocation location)
        {
            return Add(owner, location, ConnectorDirection.Both, true);
        }

        public Connector Add(Shape owner, ConnectorLocation location, ConnectorDirection direction)
        {
            return Add(owner, location, direction, true);
        }

        public Connector Add(Shape owner, ConnectorLocation location, ConnectorDirection direction, bool allowMultipleConnections)
        {
            Connector connector = null;
            if (location != ConnectorLocation.Undefined && location != ConnectorLocation.InnerTopLeft)
            {
                connector = Find(c => c.ConnectorLocation == location && !c.HasOwnName);
            }

            if (connector == null)
            {
                connector = new Connector(owner, location, direction, allowMultipleConnections);
                Add(connector);
            }
            else
            {
                connector.Direction = direction;
                connector.AllowMultipleConnections = allowMultipleConnections;
            }

            return connector;
        }

        /// <summary>The connector at a location; North and South are the top and bottom sides.</summary>
        public Connector GetConnector(ConnectorLocation location)
        {
            Connector connector = Find(c => c.ConnectorLocation == location);
            if (connector == null && location == ConnectorLocation.North) return GetConnector(ConnectorLocation.Top);
            if (connector == null && location == ConnectorLocation.South) return GetConnector(ConnectorLocation.Bottom);
            return connector;
        }

        /// <summary>The connector of that name, or else the one at the location of that name; null when none.</summary>
        public Connector this[string name]
        {
            get
            {
                if (name == null) return null;
                Connector connector = Find(c => c.Name == name);
                if (connector == null && Enum.TryParse(name, out ConnectorLocation location) && !name.StartsWith("_"))
                {
                    connector = GetConnector(location);
                }

                return connector;
            }
        }
    }
}
