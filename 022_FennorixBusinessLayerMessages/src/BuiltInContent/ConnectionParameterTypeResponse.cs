/*
 * Response for one connection parameter type: its Id, Name, GroupId and documentation link, with
 * the same Fields and PartialView pair as the form response; Fields starts as an empty list, not
 * null.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class ConnectionParameterTypeResponse
    {
        public ConnectionParameterTypeResponse()
        {
            Fields = new List<ConnectionParameterFieldResponse>();
        }
		public Guid Id { get; set; }
		public string Name { get; set; }
		public List<ConnectionParameterFieldResponse> Fields { get; set; }
		public string PartialView { get; set; }
		public Guid GroupId { get; set; }
        public string DocumentationLink { get; set; }
    }
}
