using System;

namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// A scope instance of a process: a named set of the items a step shows.
    /// </summary>
    public class ItemScopeModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
