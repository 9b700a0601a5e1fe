/*
 * Result of a node import, given as a list of warning strings.
 */
using System.Collections.Generic;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ImportNodeResponse
    {
        public List<string> Warnings { get; set; }
    }
}
