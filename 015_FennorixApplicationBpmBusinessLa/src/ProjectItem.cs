using System;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// An item of a package that the items editor lists and edits in its property grid: a template parameter, a data
    /// domain, a bot or a worklet.
    /// </summary>
    [Serializable]
    public abstract class ProjectItem
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
