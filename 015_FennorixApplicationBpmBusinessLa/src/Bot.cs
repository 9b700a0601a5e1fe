using System;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// A bot of a package, and the user it runs its jobs as.
    /// </summary>
    [Serializable]
    public class Bot : ProjectItem
    {
        public Guid ExecutableBy { get; set; }
    }
}
