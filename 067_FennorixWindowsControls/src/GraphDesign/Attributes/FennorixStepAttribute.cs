using System;

namespace Fennorix.Windows.Controls.GraphDesign.Attributes
{
    /// <summary>The fixed key (a guid) of a step class, under which templates store its steps.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class FennorixStepAttribute : Attribute
    {
        public FennorixStepAttribute(string stepKey)
        {
            StepKey = stepKey;
        }

        public string StepKey { get; }
    }

    /// <summary>Marks a step class whose steps cannot be edited.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ReadOnlyStepAttribute : Attribute
    {
    }

    /// <summary>Marks a step class whose responses may report progress before the final one.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ResponseWithProgressAttribute : Attribute
    {
    }
}
