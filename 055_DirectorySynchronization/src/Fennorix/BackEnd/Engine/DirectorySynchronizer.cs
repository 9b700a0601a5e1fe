using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BusinessLayer.DirectoryServices;
using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Multitenancy;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Fennorix.Export.Messages.Organization;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.Engine
{
    /// <summary>
    /// Imports the users, groups and units of each tenant's enabled directory (LDAP or Active
    /// Directory security providers) into its organization, under a node named after the provider.
    /// Only users whose login name starts with one of the given starts are taken (all when there
    /// are none); with domain export a login name is "NETBIOS\login"; without email export no email
    /// is taken. It imports once at start when asked, then again each time a client connects to
    /// its TCP port on 127.0.0.1, and answers that client with one line per warning and "OK".
    /// </summary>
    public static class DirectorySynchronizer
    {
        /// <summary>
        /// The import settings are static and shared by the start-up import and by every import a
        /// client triggers. Each StartListening call replaces them.
        /// </summary>
        private static TcpListener listener;
        private static List<string> usernameStarts;
        private static bool domainExport;
        private static bool emailExport;

        /// <summary>
        /// The settings are stored before the optional first import because Taken and LoginName
        /// read them. That import runs on the calling thread and finishes before the port is
        /// opened.
        /// </summary>
        public static void StartListening(int port, List<string> usernameStarts, bool enableDomainExport, bool enableEmailExport, bool importAD)
        {
            DirectorySynchronizer.usernameStarts = usernameStarts;
            domainExport = enableDomainExport;
            emailExport = enableEmailExport;
            if (importAD)
                Trace(Synchronize());
            // The listener binds to loopback only, so just processes on this machine can trigger
            // an import.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "DirectorySynchronizer" }.Start();
        }

        public static void StopListening()
        {
            // Stopping the listener makes a blocked AcceptTcpClient throw, which ends the Listen
            // thread.
            if (listener != null)
                listener.Stop();
            listener = null;
        }

        /// <summary>
        /// Imports every tenant's directories; gives the warnings of the imports.
        /// </summary>
        public static List<string> Synchronize()
        {
            // Warnings from every tenant and provider are gathered into one list in tenant order,
            // then provider order.
            var warnings = new List<string>();
            List<Tenant> tenants;
            using (var context = new DataAccessContext())
            {
                // Tenants are read in their own context, which is closed before any directory is
                // browsed.
                tenants = DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenants(context).Where(tenant => tenant.IsActive).ToList();
            }
            foreach (Tenant tenant in tenants)
            {
                List<SecurityProvider> providers;
                using (var context = new DataAccessContext())
                {
                    // Only enabled providers whose type is LDAP or Active Directory are imported.
                    // They are matched by the enum's name string.
                    providers = DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(tenant.Id).GetProviders(context)
                        .Where(provider => provider.Enabled && (provider.DirectoryType == DirectoryServicesType.Ldap.ToString()
                            || provider.DirectoryType == DirectoryServicesType.ActiveDirectory.ToString())).ToList();
                }
                foreach (SecurityProvider provider in providers)
                    warnings.AddRange(Import(tenant.Id, provider));
            }
            return warnings;
        }

        private static List<string> Import(Guid tenantId, SecurityProvider provider)
        {
            // The row exists only to feed the tree browser factory with the provider's connection
            // settings.
            var row = new SecurityProviderMessage().SecurityProvider.NewSecurityProviderRow();
            row.ServiceType = provider.DirectoryType;
            row.FQDN = provider.Fqdn;
            row.NetBiosName = provider.NetBiosName;
            // A missing AdditionalInfo is passed as an empty string, never null.
            row.AdditionalInfo = provider.AdditionalInfo ?? string.Empty;
            IDirectoryTreeBrowser browser = DirectoryServiceFactory.GetTreeBrowser(row);
            OrganizationNodeMessage unit = ReadUnit(browser, browser.GetBasePath(), provider);
            // The top unit is named after the provider. Sub-units get the directory's names in
            // ReadUnit.
            unit.Name = provider.Name;
            // The provider's unit goes under an empty root node, and that root is what gets
            // imported.
            var model = new OrganizationModelMessage { Node = new OrganizationNodeMessage() };
            model.Node.SubNodes.Add(unit);

            Guid actionId = Guid.NewGuid();
            // The import action finds its tenant through this pipeline variable. The finally
            // releases it even when the import throws.
            BusinessActionPipelineVariables.AddNew(actionId)["TenantId"] = tenantId.ToString();
            try
            {
                // The import's own list of warnings is what this method returns.
                return new OrganizationAction(actionId).ImportOrganizationNode(
                    new GarvavikSynchRequestResponse(OrganizationNodeRequest.RootNodeId, false, true, model, false));
            }
            finally
            {
                BusinessActionPipelineVariables.Release(actionId);
            }
        }

        private static OrganizationNodeMessage ReadUnit(IDirectoryTreeBrowser browser, string path, SecurityProvider provider)
        {
            var unit = new OrganizationNodeMessage { LdapPath = path };
            // Any child that is not a GroupMessage is treated as a unit and read recursively, so
            // the recursion is as deep as the directory tree.
            foreach (ILdapItem item in browser.GetOUChildren(path, true))
            {
                var group = item as GroupMessage;
                if (group == null)
                {
                    OrganizationNodeMessage subUnit = ReadUnit(browser, item.LdapPath, provider);
                    subUnit.Name = item.Name;
                    unit.SubNodes.Add(subUnit);
                    continue;
                }
                // Group members are stored as the same filtered and prefixed login names the users
                // get, so membership matches the imported users.
                group.Members = browser.GetGroupUsers(group.LdapPath, false).Where(Taken).Select(user => LoginName(user, provider)).ToList();
                unit.Groups.Add(group);
            }
            foreach (UserMessage user in browser.GetOUUsers(path, false, false).Where(Taken))
            {
                // Taken has already filtered on the directory's login name, so the NETBIOS prefix
                // added here never affects filtering.
                user.LoginName = LoginName(user, provider);
                // Without email export, the email is cleared on every user, including ones that
                // had one.
                if (!emailExport)
                    user.Email = null;
                unit.Users.Add(user);
            }
            return unit;
        }

        private static bool Taken(UserMessage user)
        {
            // The login is upper-cased (invariant culture) and compared ordinally, so the starts
            // must be upper case. A start of "AB" takes "abc", but a start of "ab" takes no one.
            // An empty list takes everyone.
            return usernameStarts.Count == 0 || usernameStarts.Any(start => user.LoginName.ToUpperInvariant().StartsWith(start, StringComparison.Ordinal));
        }

        private static string LoginName(UserMessage user, SecurityProvider provider)
        {
            // For example, NetBiosName "CORP" and login "jdoe" give "CORP\jdoe". An empty
            // NetBiosName leaves the login bare even with domain export on.
            return domainExport && !string.IsNullOrEmpty(provider.NetBiosName) ? provider.NetBiosName + "\\" + user.LoginName : user.LoginName;
        }

        private static void Listen()
        {
            // This is a local copy, and it is never reassigned in the loop. The loop ends only
            // through the exception AcceptTcpClient throws after StopListening.
            TcpListener current = listener;
            while (current != null)
            {
                TcpClient client;
                try
                {
                    client = current.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is InvalidOperationException)
                {
                    // The listener was stopped.
                    return;
                }
                // Clients are served one at a time. A second client waits until the current full
                // import has been answered.
                using (client)
                using (var writer = new StreamWriter(client.GetStream()))
                {
                    try
                    {
                        // The client gets the warnings followed by "OK". A failure sends the
                        // exception message instead, with no "OK".
                        List<string> warnings = Synchronize();
                        Trace(warnings);
                        warnings.ForEach(writer.WriteLine);
                        writer.WriteLine("OK");
                    }
                    catch (Exception ex)
                    {
                        Tracer.Instance.Trace(ex);
                        writer.WriteLine(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Each warning is traced at Warning level, then one Info line marks the end of the run,
        /// even when there were no warnings.
        /// </summary>
        private static void Trace(List<string> warnings)
        {
            foreach (string warning in warnings)
                Tracer.Instance.Trace(warning, TraceLevel.Warning);
            Tracer.Instance.Trace("Directory synchronization done", TraceLevel.Info);
        }
    }
}
