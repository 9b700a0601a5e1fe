using System;
using System.Collections.Generic;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// A solution of the process designer: its packages and templates as a tree of nodes.
    /// </summary>
    [Serializable]
    public partial class Solution
    {
        public List<SolutionNode> PackageList { get; set; } = new List<SolutionNode>();
    }

    [Serializable]
    public abstract class SolutionNode
    {
    }

    public partial class SolutionPackage
    {
        public List<SolutionNode> Subitems { get; set; } = new List<SolutionNode>();
    }

    [Serializable]
    public class SolutionTemplate : SolutionNode
    {
    }
}
