using System;
using System.Xml;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A timed action (reminder, alert) of a template step.
    /// </summary>
    public class TemplateStepAction
    {
        public Guid Id { get; set; }

        public ActionType ActionClass { get; set; }

        /// <summary>
        /// When the action fires (a date or an interval), as XML.
        /// </summary>
        public XmlDocument TimeInfo { get; set; }
    }
}
