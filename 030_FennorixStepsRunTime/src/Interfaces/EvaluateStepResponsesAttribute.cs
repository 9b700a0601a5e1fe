using System;

namespace Fennorix.Steps.RunTime.Interfaces
{
    /// <summary>
    /// Marks a step that waits for the responses of its assignees: the engine evaluates it again
    /// (EvaluateWait) when a response arrives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class EvaluateStepResponsesAttribute : Attribute
    {
    }
}
