using System;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// A worklet of a package: a piece of process its versions call.
    /// </summary>
    [Serializable]
    public class Worklet : ProjectItem
    {
        public string Configuration { get; set; }
    }
}
