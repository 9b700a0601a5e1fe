using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
    /// <summary>
    /// An action a list view of one type can offer on its rows.
    /// </summary>
    public class TemplateViewCustomAction
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public ViewType ViewType { get; set; }
    }
}
