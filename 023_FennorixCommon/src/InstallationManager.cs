using System;
using System.Configuration;

namespace Fennorix.Common
{
    /// <summary>
    /// The kind of this installation (cloud, on premises, managed ...), from the application's
    /// setting `InstallationType`; an installation that names none is on premises.
    /// </summary>
    public class InstallationManager
    {
        private static readonly Lazy<InstallationManager> instance = new Lazy<InstallationManager>(() => new InstallationManager());

        public static InstallationManager Instance => instance.Value;

        public InstallationType GetInstallationType()
        {
            return Enum.TryParse(ConfigurationManager.AppSettings["InstallationType"], out InstallationType type) ? type : InstallationType.On_Premises;
        }

        public bool IsCloudInstallation()
        {
            return GetInstallationType() == InstallationType.Cloud;
        }

        public bool IsOnPremiseInstallation()
        {
            var type = GetInstallationType();
            return type == InstallationType.On_Premises || type == InstallationType.OnPremise;
        }
    }
}
