namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// A named parameter value as the designer's parameter form shows it.
    /// </summary>
    public class ParameterModel
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
