/*
 * Lists the Guids of the views to export in one request.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ExportViewsRequest
    {
        public Guid[] ViewIds { get; set; }
    }
}
