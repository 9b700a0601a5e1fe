/*
 * Runs directory synchronization as a Windows service. On start, it sets up tracing, then the
 * cache and system configuration from the installation's System folder, then back-end
 * configuration signed with the system public key, then the service receivers. It then reads the
 * listener settings from app config and passes them to DirectorySynchronizer. On stop, it shuts
 * things down in roughly reverse order.
 */
using System.ServiceProcess;
using System.Configuration;
using System;

using Qframework.Cache;
using Qframework.Common;
using Qframework.Common.Configuration;
using Qframework.BackEnd.Pipeline;
using Qframework.BackEnd.Pipeline.Configuration;

using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.BackEnd.Engine;
using Fennorix.Common.Configuration;
using System.Security.Cryptography;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.Listener.DirectorySynchronization {
    public sealed class DirectorySynchronizationListener : ServiceBase {
        private System.ComponentModel.IContainer components;

        protected override void OnStart(string[] args) {
            Tracer.Instance.StartHostTrace(TraceLevel.Info, true);

            string strSystemPath = Path.Combine(FennorixSystemConfiguration.GetInstallationPath(), @"System");
            CacheManager.Instance.Initialize(strSystemPath);
            
			FennorixSystemConfiguration.Instance.Initialize(new SystemConfigurationAccessor(strSystemPath));
            
            // The RSA key is disposed as soon as BackEndConfiguration.Initialize returns.
            using (RSA publicKey = SystemConfigurationBase.GetSystemPublicKey()) {
				BackEndConfiguration.Initialize(Path.Combine(SystemConfiguration.GetInstallationPath(), @"S~P\WebServices"), publicKey);
			}
			
            ServiceInterface.InitServiceReceivers();
            
            // A missing Port setting converts to 0, while non-numeric text throws and aborts the
            // start.
            int iPort = Convert.ToInt32(ConfigurationManager.AppSettings["Port"]);
            
            // Entries are trimmed, upper-cased and kept only if non-empty, so "ab, ,cd" gives [AB,
            // CD]. A missing setting throws on Split.
            List<string> usernameStarts = ConfigurationManager.AppSettings["UsernameStarts"].Split(',')
                .Select(x => x.ToUpper().Trim())
                .Where(x => !string.IsNullOrEmpty(x)).ToList();
            // Missing flags convert to false.
            bool enableDomainExport = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableDomainExport"]);
            bool enableEmailExport = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableEmailExport"]);
            
			bool importAD = Convert.ToBoolean(ConfigurationManager.AppSettings["ImportAD"]);

            DirectorySynchronizer.StartListening(iPort, usernameStarts, enableDomainExport, enableEmailExport, importAD);
        }
        
        protected override void OnStop() {
            // Listening stops before the receivers it relies on are shut down.
            DirectorySynchronizer.StopListening();
            ServiceInterface.StopServiceReceivers();

            Tracer.Instance.StopHostTrace();
        }        

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ServiceName = "Fennorix DirectorySynchronization";
        }
    }
}
