namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// Class CloudLicenseModel
    /// </summary>
    /// <seealso cref="LicenseModel" />
    public class CloudLicenseModel : LicenseModel
    {
        /// <summary>
        /// The maximum storage
        /// </summary>
        public decimal MaxStorage = 0;

        /// <summary>
        /// The maximum execution points
        /// </summary>
        public int MaxExecutionPoints = 2000;
    }
}
