using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// A stage of the flow's template, as a script sees it.
    /// </summary>
    [Serializable]
    public class FlowStage
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
