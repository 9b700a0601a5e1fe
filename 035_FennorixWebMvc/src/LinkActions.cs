using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's link operations of the Backend API.
    /// </summary>
    public partial class LinkActions : FennorixActions
    {
        public LinkActions()
        {
        }

        public LinkActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Sends the whole tree with top links under an empty parent. Existing ids are kept, links
        /// without one get a new id, and Index follows list order at each level.
        /// </summary>
        public Task UpdateLinks(List<PackageLinkModel> links, Guid packageId)
        {
            return SessionManager.Connector.PostAsync("UpdatePackageLinks", new PackageLinkMessageList { PackageId = packageId, Nodes = ToMessages(links, packageId, Guid.Empty) });
        }

        /// <summary>
        /// Same tree form as UpdateLinks, saved as the user's own links.
        /// </summary>
        public Task UpdateMyLinks(List<PackageLinkModel> links, Guid packageId)
        {
            return SessionManager.Connector.PostAsync("UpdateMyPackageLinks", new PackageLinkMessageList { PackageId = packageId, Nodes = ToMessages(links, packageId, Guid.Empty) });
        }

        public async Task<List<PackageLinkModel>> GetPackageLinks()
        {
            // Links of the root package only.
            return (await GetPackageLinkMessages()).Select(NavigationActions.ToLinkModel).ToList();
        }

        public async Task<List<PackageLinkModel>> GetMyPackageLinks()
        {
            return (await SessionManager.Connector.GetAsync<List<PackageLinkMessage>>("GetMyPackageLinks", new { })).Select(NavigationActions.ToLinkModel).ToList();
        }

        public async Task<PackageLinkModel> GetPackageLink(Guid linkId)
        {
            return NavigationActions.ToLinkModel(await SessionManager.Connector.GetAsync<PackageLinkMessage>("GetPackageLink", new { linkId, packageId = PackageInfo.RootPackageId }));
        }

        /// <summary>
        /// The package's links (or the one given, with those under it) in the export file's form.
        /// </summary>
        public async Task<List<LinkMessage>> GetLinksToExport(Guid linkId)
        {
            var links = await GetPackageLinkMessages();
            // An empty id exports the whole tree. Otherwise the link is found at any depth and
            // exported with its children, and an unknown id gives an empty list.
            if (linkId != Guid.Empty)
                links = Flatten(links).Where(l => l.Id == linkId).ToList();
            return links.Select(ToExport).ToList();
        }

        /// <summary>
        /// Adds the file's links under the link given (at the top when it is empty), with new ids.
        /// </summary>
        public async Task ImportLinks(LinkMessage[] links, Guid parentLinkId)
        {
            // FromExport gives each link and child a new id, so importing a file twice makes
            // copies. A failing post ends the loop, and the earlier links stay.
            foreach (var link in links)
                await SessionManager.Connector.PostAsync("ImportTemplateLink", FromExport(link, parentLinkId));
        }

        private Task<List<PackageLinkMessage>> GetPackageLinkMessages()
        {
            return SessionManager.Connector.GetAsync<List<PackageLinkMessage>>("GetPackageLinks", new { packageId = PackageInfo.RootPackageId });
        }

        private static IEnumerable<PackageLinkMessage> Flatten(IEnumerable<PackageLinkMessage> links)
        {
            // Depth-first, each parent before its children. A null child list counts as empty.
            return links.SelectMany(l => new[] { l }.Concat(Flatten(l.ChildNodes ?? new List<PackageLinkMessage>())));
        }

        private static List<PackageLinkMessage> ToMessages(List<PackageLinkModel> links, Guid packageId, Guid parentLinkId)
        {
            // A null list gives no nodes. For example, three links get Index 0, 1 and 2. A missing
            // id is replaced before the children are built, so they point to the new id.
            return (links ?? new List<PackageLinkModel>()).Select((l, index) =>
            {
                var id = l.Id == Guid.Empty ? Guid.NewGuid() : l.Id;
                return new PackageLinkMessage
                {
                    Id = id, PackageId = packageId, ParentLinkId = parentLinkId, Index = index, Name = l.Name, Description = l.Description,
                    Url = l.Url, Target = l.Target, Type = l.Type, IconName = l.Icon?.Name, ChildNodes = ToMessages(l.ChildNodes, packageId, id)
                };
            }).ToList();
        }

        /// <summary>
        /// The export form keeps no ids, package or parent, and the nesting of ChildNodes carries
        /// the tree.
        /// </summary>
        private static LinkMessage ToExport(PackageLinkMessage link)
        {
            return new LinkMessage
            {
                Name = link.Name, Description = link.Description, Url = link.Url, Target = link.Target, Type = link.Type, IconName = link.IconName,
                ChildNodes = (link.ChildNodes ?? new List<PackageLinkMessage>()).Select(ToExport).ToList()
            };
        }

        private static PackageLinkMessage FromExport(LinkMessage link, Guid parentLinkId)
        {
            // The id is made first so the children built below take it as their parent.
            var id = Guid.NewGuid();
            return new PackageLinkMessage
            {
                Id = id, PackageId = PackageInfo.RootPackageId, ParentLinkId = parentLinkId, Name = link.Name, Description = link.Description,
                Url = link.Url, Target = link.Target, Type = link.Type, IconName = link.IconName,
                ChildNodes = (link.ChildNodes ?? new List<LinkMessage>()).Select(c => FromExport(c, id)).ToList()
            };
        }
    }
}
