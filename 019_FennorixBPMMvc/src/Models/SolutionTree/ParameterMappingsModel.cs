using System;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The parameter mappings of an integration call, edited against the current item.
    /// </summary>
    public class ParameterMappingsModel : PropertyModel
    {
        public Guid CurrentItemId { get; set; }
    }
}
