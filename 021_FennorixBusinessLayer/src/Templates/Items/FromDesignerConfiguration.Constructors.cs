using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    public partial class FromDesignerConfiguration
    {
        /// <summary>
        /// A configuration with this id and content, as Copy makes it.
        /// </summary>
        public FromDesignerConfiguration(Guid id, string content) : this(id)
        {
            Content = content;
        }
    }
}
