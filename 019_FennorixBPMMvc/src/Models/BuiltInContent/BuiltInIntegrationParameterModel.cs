namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// A parameter of a built-in integration: its name, type and the type it refers to.
    /// </summary>
    public class BuiltInIntegrationParameterModel
    {
        public string Name { get; set; }

        public string TypeName { get; set; }

        public string RefType { get; set; }
    }
}
