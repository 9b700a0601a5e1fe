/*
 * Runs the back end as a Windows service: the installer class is marked for discovery by installer
 * tools, and HostService does the work at start and stop. OnStart turns on host tracing and sets
 * up the cache and system configuration from a single installation path. It then loads the
 * back-end configuration with the system public key and starts the service receivers. OnStop stops
 * the receivers and then the trace.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

using System.Security.Cryptography;
using System.IO;

using Fennorix.Common.Configuration;
using Qframework.Cache;
using Qframework.Common;
using Qframework.BackEnd.Pipeline;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.Common.Configuration;

/// <summary>
/// RunInstaller(true) lets installer tools such as InstallUtil find and run this installer when the
/// assembly is installed.
/// </summary>
[RunInstaller(true)]
public sealed class ProjectInstaller : System.Configuration.Install.Installer
{
    // Private Fields
    private System.ComponentModel.IContainer components = null;
    private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller = null;
    private System.ServiceProcess.ServiceInstaller serviceInstaller = null;

    // Protected Methods
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}

public sealed class HostService : System.ServiceProcess.ServiceBase
{
    // Private Fields
    private System.ComponentModel.IContainer components = null;

    // Protected Methods
    protected override void OnStart(string[] args)
    {
        Tracer.Instance.StartHostTrace(Qframework.Common.TraceLevel.Info, true);

        string installationPath = Path.Combine(FennorixSystemConfiguration.GetInstallationPath(), StringTable.GetString(311285649));
        // The same installationPath feeds both the cache and the configuration accessor passed on
        // the next line.
        CacheManager.Instance.Initialize(installationPath);
        ((SystemConfigurationBase)FennorixSystemConfiguration.Instance).Initialize(new Fennorix.BackEnd.BusinessActions.Configuration.SystemConfigurationAccessor(installationPath));
        // The using block disposes the RSA key as soon as BackEndConfiguration.Initialize returns.
        using (RSA publicKey = SystemConfigurationBase.GetSystemPublicKey())
        {
            BackEndConfiguration.Initialize(Path.Combine(SystemConfiguration.GetInstallationPath(), StringTable.GetString(311285693)), publicKey);
        }

        // Receivers start last, once tracing, cache and configuration are all initialized.
        ServiceInterface.InitServiceReceivers();
    }

    protected override void OnStop()
    {
        // Shutdown runs OnStart's order in reverse, so tracing stays on while the receivers stop.
        ServiceInterface.StopServiceReceivers();
        Tracer.Instance.StopHostTrace();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
