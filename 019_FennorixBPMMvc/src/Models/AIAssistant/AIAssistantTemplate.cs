using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.AIAssistant
{
    /// <summary>
    /// The outline of a process the AI function answers for a prompt: its roles, its data and its
    /// steps in order, each step taken by one of the roles.
    /// </summary>
    public class AIAssistantTemplate
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public List<AIAssistantItem> Roles { get; set; } = new List<AIAssistantItem>();

        public List<AIAssistantItem> Data { get; set; } = new List<AIAssistantItem>();

        public List<AIAssistantStep> Steps { get; set; } = new List<AIAssistantStep>();
    }

    public class AIAssistantItem
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }

    public class AIAssistantStep : AIAssistantItem
    {
        public string Role { get; set; }
    }
}
