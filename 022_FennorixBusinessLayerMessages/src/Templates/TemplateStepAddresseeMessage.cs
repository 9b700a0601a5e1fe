using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class TemplateStepAddresseeMessage
    {
        /// <summary>
        /// The template role whose members the step is addressed to.
        /// </summary>
        public Guid RoleId { get; set; }
    }
}
