namespace Fennorix.BusinessLayer.Models
{
    /// <summary>
    /// What an integration component is used for in templates.
    /// </summary>
    public class IntegrationComponentProperties
    {
        public IntegrationComponentType ComponentType { get; set; }

        public bool? IsOperation => ComponentType == IntegrationComponentType.Operation;
    }
}
