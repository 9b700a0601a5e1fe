using System;
using System.Collections.Generic;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;
using Qframework.Common;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>Shapes about to be deleted; setting Cancel keeps them.</summary>
    public class DeletingShapesEventArgs : EventArgs
    {
        public DeletingShapesEventArgs(List<Shape> shapes)
        {
            Shapes = shapes;
        }

        public List<Shape> Shapes { get; }

        public bool Cancel { get; set; }
    }

    /// <summary>Shapes just pasted, with the map from the copied ids to theirs.</summary>
    public class ShapesCopyPastedEventArgs : EventArgs
    {
        public ShapesCopyPastedEventArgs(ShapeCollection shapes, GuidCopyManager guidCopyManager)
        {
            Shapes = shapes;
            GuidCopyManager = guidCopyManager;
        }

        public ShapeCollection Shapes { get; }

        public GuidCopyManager GuidCopyManager { get; }
    }

    /// <summary>A step inside a container was asked for; the container is selected instead.</summary>
    public class SelectingInnerShapeEventArgs : EventArgs
    {
        public SelectingInnerShapeEventArgs(IShapeContainer container, Guid innerShapeId)
        {
            Container = container;
            InnerShapeId = innerShapeId;
        }

        public IShapeContainer Container { get; }

        public Guid InnerShapeId { get; }
    }
}
