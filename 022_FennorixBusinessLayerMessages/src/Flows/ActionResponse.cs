using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// The responses a task offers its assignee.
    /// </summary>
    [Serializable]
    public class ActionResponse
    {
        public List<string> Responses { get; set; } = new List<string>();
    }
}
