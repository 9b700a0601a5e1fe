namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// One value of a flow data item (a multiple item holds several).
    /// </summary>
    public class FlowDataInstance
    {
        public FlowDataInstance()
        {
        }

        public FlowDataInstance(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }
}
