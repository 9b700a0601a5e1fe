// Stand-in for Qframework.Windows.Docking (the maker's docking layer): a pane is a DockPanelSuite DockContent with the
// image its tab shows and its preferred place.
using System.Drawing;

namespace Qframework.Windows.Docking
{
    public class DockContent : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>The image shown with the pane's caption.</summary>
        public Image Image { get; set; }

        /// <summary>Where the pane goes when first shown in a dock panel.</summary>
        public new DockState ShowHint
        {
            get { return (DockState)base.ShowHint; }
            set { base.ShowHint = (WeifenLuo.WinFormsUI.Docking.DockState)value; }
        }
    }
}
