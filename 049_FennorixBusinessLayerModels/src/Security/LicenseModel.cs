namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A licence as the administration site lists it.
    /// </summary>
    public class LicenseModel
    {
        public string OrganizationName { get; set; }
    }
}
