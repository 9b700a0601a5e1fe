using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Export
{
    public static partial class ExportHelper
    {
        /// <summary>
        /// A link of the back end as its export message, with its package and without the links under
        /// it (the REST API exports a link tree as the list of its links).
        /// </summary>
        public static LinkMessage Transform(PackageLinkMessage link)
        {
            return new LinkMessage
            {
                Name = link.Name, Description = link.Description, Url = link.Url, Target = link.Target, Type = link.Type,
                IconName = link.IconName, PackageId = link.PackageId
            };
        }
    }
}
