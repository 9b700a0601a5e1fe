namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>Where a connector sits on its shape's outline.</summary>
    public enum ConnectorLocation
    {
        Undefined,
        Left,
        Top,
        Right,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        North,
        South,
        InnerTopLeft
    }

    /// <summary>Which ends of a connection a connector takes: In and Input take the arriving end, Out and Output the
    /// leaving end, Both and InOut either.</summary>
    public enum ConnectorDirection
    {
        Both,
        In,
        Out,
        InOut,
        Input,
        Output
    }

    public enum ConnectionEnd
    {
        None,
        Arrow,
        OutputAnchor
    }

    public enum LinePathStyle
    {
        Single,
        Rectangular,
        Vertical,
        Composite
    }

    public enum CanvasBackgroundType
    {
        FlatColor,
        Grid
    }

    public enum GraphLayoutAlgorithm
    {
        None,
        SpringEmbedder
    }
}
