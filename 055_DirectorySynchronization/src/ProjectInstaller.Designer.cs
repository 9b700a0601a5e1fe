using System.ComponentModel;
using System.Configuration.Install;

[RunInstaller(true)]
public sealed class ProjectInstaller : System.Configuration.Install.Installer {
    private IContainer components = null;
    private System.ServiceProcess.ServiceProcessInstaller DirectorySynchronizationServiceProcessInstaller;
    private System.ServiceProcess.ServiceInstaller ServiceInstaller;
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
