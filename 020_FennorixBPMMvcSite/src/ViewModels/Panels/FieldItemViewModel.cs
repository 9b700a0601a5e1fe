using Qframework.Common;
using System;
using System.Web;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Field item model.
    /// </summary>
    public class FieldItemViewModel
    {
        /// <summary>
        /// The backing fields have no validation, so Name and Title may be null or empty.
        /// </summary>
        private string name;
        private string title;
        /// <summary>
        /// Defaults to the enum value for zero when never assigned.
        /// </summary>
        private DomainDataType type;

        /// <summary>
        /// Field name.
        /// </summary>
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// Field title.
        /// </summary>
        public string Title { get => title; set => title = value; }

        /// <summary>
        /// Field type.
        /// </summary>
        public DomainDataType Type { get => type; set => type = value; }
    }
}
