using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public partial class BotJobMessage
    {
        /// <summary>
        /// Starts empty, not null, so callers can add parameters directly.
        /// </summary>
        public List<ParameterMessage> Parameters { get; set; } = new List<ParameterMessage>();

        public TaskMessage TaskMessage { get; set; }
    }
}
