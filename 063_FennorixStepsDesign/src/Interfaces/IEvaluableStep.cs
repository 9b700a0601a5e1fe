using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Fennorix.Steps.Design.Interfaces
{
    /// <summary>A step whose responses decide the path a flow takes.</summary>
    public interface IEvaluableStep
    {
        Dictionary<string, string> Responses { get; }

        MultiResponseContinueBehavior ContinueBehavior { get; }

        int ContinueBehaviorNumber { get; }

        bool HasProgress { get; }
    }
}
