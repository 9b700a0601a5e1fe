using System;

namespace Fennorix.Steps.RunTime.Interfaces
{
    /// <summary>
    /// Marks a step that reads or writes the flow data: the engine loads them before the step runs and
    /// saves them after.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ManageDataAttribute : Attribute
    {
    }
}
