using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// An Active Directory's settings: the network credentials of the process, or an account.
    /// </summary>
    public class ActiveDirectoryServicePropertiesModel : DirectoryServicePropertiesModel
    {
        public ActiveDirectoryServicePropertiesModel()
        {
            DirectoryServiceType = DirectoryServicesType.ActiveDirectory;
        }

        public bool UseNetworkCredentials { get; set; }
    }
}
