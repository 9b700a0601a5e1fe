/*
 * Adds export and import of template packages to the base package actions, each forwarded through
 * the session connector as a request body.
 */
using System;
using System.Collections.Generic;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;

namespace Fennorix.Web.Services.Mvc
{
    public class PackageActions : Web.Mvc.PackageActions
    { 
        public PackageActions(FennorixSessionManager sessionManager) : base(sessionManager)
		{
		}

        public PackageMessage ExportPackage(Guid packageId, bool recursive)
        {
            // recursive passes through unchanged, and the returned PackageMessage has the same
            // type that ImportPackage accepts.
            var req = new ExportPackageRequest(packageId, recursive);
            return SessionManager.Connector.Put<PackageMessage>("ExportPackage", req);
        }

        public List<string> ImportPackage(PackageMessage exportPackage, Guid parentId, bool updateTemplateParameters, bool fixMissingReferences)
        {
            // Guid.Empty is replaced by NewPackageRequest.RootPackageId, so an import without a
            // parent goes under the root package.
            if (parentId == Guid.Empty)
            {
                parentId = NewPackageRequest.RootPackageId;
            }
            // Both false constructor arguments are fixed. FixMissingReferences is set through the
            // object initializer rather than the constructor.
            ImportPackageRequest req = new ImportPackageRequest(parentId, false, updateTemplateParameters, exportPackage, false)
                                           {
                                               FixMissingReferences = fixMissingReferences
                                           };

            return SessionManager.Connector.Post<List<string>>("ImportPackage", req);
        }
    }
}
