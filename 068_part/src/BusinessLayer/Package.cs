using System;

namespace Fennorix.Application.Bpa.BusinessLayer
{
    /// <summary>
    /// The package whose flows (those of its templates and of the packages below it) a list shows.
    /// </summary>
    [Serializable]
    public class Package
    {
        public Guid Id { get; set; }
    }
}
