using System;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The languages a code editor offers.
    /// </summary>
    [Flags]
    public enum ProgrammingLanguages
    {
        CSharp = 1,
        VisualBasic = 2
    }
}
