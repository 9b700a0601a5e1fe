namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// A system parameter's new value, or its default put back in effect.
    /// </summary>
    public class UpdateSystemParameterRequestModel
    {
        public string Name { get; set; }
        public string ParameterValue { get; set; }
        public bool UseDefaultValue { get; set; }
    }
}
