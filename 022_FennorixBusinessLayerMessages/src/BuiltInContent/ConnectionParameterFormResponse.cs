/*
 * Response bundling a form's field descriptions with a partial view and a documentation link.
 */
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class ConnectionParameterFormResponse
    {
        /// <summary>
        /// Fields starts as an empty list, so fields can be added without a null check.
        /// </summary>
        public ConnectionParameterFormResponse()
        {
            Fields = new List<ConnectionParameterFieldResponse>();
        }
        public List<ConnectionParameterFieldResponse> Fields { get; set; }
        public string PartialView { get; set; }
        public string DocumentationLink { get; set; }
    }
}
