using Fennorix.Windows.Controls.GraphDesign.UndoRedoActions;

namespace Fennorix.Windows.Controls.GraphDesign.Interfaces
{
    /// <summary>The canvas a shape is drawn on.</summary>
    public interface IGraphSite
    {
        float Zoom { get; }

        UndoRedoHistory History { get; }

        void Invalidate();
    }

    /// <summary>A shape that holds a graph of its own (sub-process, called process).</summary>
    public interface IShapeContainer
    {
        ShapeCollection InnerShapes { get; set; }

        bool Expanded { get; set; }

        string InnerGraphicConfigXml { get; set; }

        void SetContentUpdated();
    }
}
