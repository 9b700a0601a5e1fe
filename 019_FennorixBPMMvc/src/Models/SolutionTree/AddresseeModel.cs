using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A role a step is addressed to.
    /// </summary>
    public class AddresseeModel
    {
        public Guid RoleId { get; set; }
        public string Name { get; set; }
    }
}
