namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// The subject of the step's tasks, which the ASMX WebOperations reads: the step's name.
    /// </summary>
    public partial class FlowStepMessage
    {
        public string Subject { get { return Name; } }
    }
}
