/*
 * Imports a set of links beneath the parent link given by Guid.
 */
using System;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class LinksImportMessage
    {
        public LinkMessage[] Links { get; set; }
        public Guid ParentLinkId { get; set; }
    }
}
