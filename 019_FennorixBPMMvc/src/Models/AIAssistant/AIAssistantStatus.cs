namespace Fennorix.BPM.Mvc.Models.AIAssistant
{
    /// <summary>
    /// Whether the tenant may generate templates with the AI assistant, as the back end answers.
    /// </summary>
    public enum AIAssistantStatus
    {
        Activated,
        Deactivated,
        NotEnoughCredits
    }
}
