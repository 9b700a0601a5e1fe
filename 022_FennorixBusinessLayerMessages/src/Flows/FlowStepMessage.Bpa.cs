namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// The step's name and description under the names the BPA reads.
    /// </summary>
    public partial class FlowStepMessage
    {
        public string FlowStepName { get { return Name; } }

        public string FlowStepDescription { get { return Description; } }
    }
}
