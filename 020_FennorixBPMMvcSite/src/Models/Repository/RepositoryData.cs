using System;
using System.Collections.Generic;

namespace Fennorix.Shared.Mvc.Site.Models.Repository
{
    /// <summary>
    /// The repository a designer request works in: its package, and the log of the panel updates it answers.
    /// </summary>
    public class RepositoryData
    {
        public Guid? PackageId { get; set; }

        public List<RepositoryLog> Logs { get; } = new List<RepositoryLog>();
    }
}
