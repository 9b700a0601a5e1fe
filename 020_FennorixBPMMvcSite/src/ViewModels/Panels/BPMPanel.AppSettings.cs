namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	public abstract partial class BPMPanel
	{
		/// <summary>
		/// Where the panels' properties stand in their item's configuration.
		/// </summary>
		protected BPMPanelAppSettings AppSettings { get; } = new BPMPanelAppSettings();
	}
}
