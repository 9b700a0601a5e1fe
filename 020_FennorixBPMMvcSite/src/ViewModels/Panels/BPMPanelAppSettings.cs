namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	/// <summary>
	/// The configuration paths of the panels' properties: a bot's notification and its queue
	/// (&lt;Bot&gt;&lt;Notification NotificationType="" QueuePath="" /&gt;...&lt;/Bot&gt;).
	/// </summary>
	public class BPMPanelAppSettings
	{
		public string BotsConfigurationPath => "Notification";

		public string MsmqEvaluationExpressionPath => "Notification/@QueuePath";
	}
}
