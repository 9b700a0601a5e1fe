using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The link reads and import of the public services (066), in the back end's messages.
    /// </summary>
    public partial class LinkActions
    {
        /// <summary>
        /// Reads the links of the given package. The parameterless GetPackageLinks reads the root
        /// package instead.
        /// </summary>
        public Task<List<PackageLinkMessage>> GetPackageLinks(Guid packageId)
        {
            return SessionManager.Connector.GetAsync<List<PackageLinkMessage>>("GetPackageLinks", new { packageId });
        }

        public Task<PackageLinkMessage> GetPackageLinkMessage(Guid linkId)
        {
            // The link is looked up with the root package id.
            return SessionManager.Connector.GetAsync<PackageLinkMessage>("GetPackageLink", new { linkId, packageId = PackageInfo.RootPackageId });
        }

        /// <summary>
        /// Each top link is put in the given package. Its children keep the root package id that
        /// FromExport sets.
        /// </summary>
        public async Task ImportLinks(LinkMessage[] links, Guid parentLinkId, Guid packageId)
        {
            foreach (var link in links)
            {
                var message = FromExport(link, parentLinkId);
                message.PackageId = packageId;
                await SessionManager.Connector.PostAsync("ImportTemplateLink", message);
            }
        }
    }
}
