namespace Fennorix.BPM.Mvc.Models.AIAssistant
{
    /// <summary>
    /// The AI assistant's chat panel: the prompt the user writes.
    /// </summary>
    public class AIChatModel
    {
        public string Prompt { get; set; }
    }
}
