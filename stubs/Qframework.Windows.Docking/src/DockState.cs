// Stand-in for Qframework.Windows.Docking (the maker's docking layer): where a pane docks, in the order of
// DockPanelSuite's own DockState, to which it hands on.
namespace Qframework.Windows.Docking
{
    public enum DockState
    {
        Unknown,
        Float,
        DockTopAutoHide,
        DockLeftAutoHide,
        DockBottomAutoHide,
        DockRightAutoHide,
        Document,
        DockTop,
        DockLeft,
        DockBottom,
        DockRight,
        Hidden
    }
}
