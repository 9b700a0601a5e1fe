using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Asks whether a quick response fired in the background for a task has been completed.
    /// </summary>
    [Serializable]
    public class BackgroundResponseCompletedRequest : TaskRequest
    {
    }
}
