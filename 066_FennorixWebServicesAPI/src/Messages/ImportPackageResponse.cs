/*
 * Result of a package import, given as a list of warning strings.
 */
using System.Collections.Generic;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class ImportPackageResponse
    {
        public List<string> Warnings { get; set; }
    }
}
