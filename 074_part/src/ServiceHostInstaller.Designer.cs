using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.CompilerServices;
using System.ServiceProcess;

[RunInstaller(true)]
public sealed class ServiceHostInstaller : global::System.Configuration.Install.Installer
{
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private IContainer components;

	private global::System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;

	private global::System.ServiceProcess.ServiceInstaller serviceInstaller1;
}
