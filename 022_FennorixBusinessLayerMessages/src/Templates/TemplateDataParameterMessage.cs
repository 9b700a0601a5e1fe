/*
 * Binds a named parameter and its System.Data direction to a template data item's Guid.
 */
using System;
using System.Data;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    public class TemplateDataParameterMessage
    {
        private string name;
        /// <summary>
        /// Defaults to zero, which matches no ParameterDirection member, so set it explicitly.
        /// </summary>
        private ParameterDirection direction;
        private Guid dataId;

        public string Name { get => name; set => name = value; }
        public ParameterDirection Direction { get => direction; set => direction = value; }
        public Guid DataId { get => dataId; set => dataId = value; }
    }
}
