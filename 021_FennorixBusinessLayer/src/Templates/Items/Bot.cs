using System;
using System.Collections.Generic;
using System.Xml;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A bot a package declares, and the user it runs its jobs as. Its configuration holds its
    /// parameters, how it is told of a job and how long a job may wait:
    /// &lt;Bot&gt;&lt;Notification NotificationType="" QueuePath="" /&gt;&lt;Parameters&gt;&lt;Parameter Id="" Name="" /&gt;...&lt;/Parameters&gt;&lt;TimeInfo&gt;...&lt;/TimeInfo&gt;&lt;/Bot&gt;.
    /// </summary>
    public class Bot : PackageItem
    {
        public Guid ExecutableBy { get; set; }

        public BotNotification Notification { get; set; }

        public List<TemplateIntegrationParameter> Parameters { get; set; } = new List<TemplateIntegrationParameter>();

        public XmlElement Timeout { get; set; }

        public XmlElement Scope { get; set; }

        /// <summary>
        /// Sets the notification, parameters and timeout from the configuration.
        /// </summary>
        public void ReadConfiguration()
        {
            if (string.IsNullOrEmpty(Configuration))
                return;
            var document = new XmlDocument();
            document.LoadXml(Configuration);
            var notification = (XmlElement)document.DocumentElement.SelectSingleNode("Notification");
            if (notification != null)
                Notification = new BotNotification { NotificationType = (BotNotificationType)Enum.Parse(typeof(BotNotificationType), notification.GetAttribute("NotificationType")), QueuePath = notification.GetAttribute("QueuePath") };
            foreach (XmlElement parameter in document.DocumentElement.SelectNodes("Parameters/Parameter"))
                Parameters.Add(new TemplateIntegrationParameter { Id = new Guid(parameter.GetAttribute("Id")), Name = parameter.GetAttribute("Name") });
            Timeout = (XmlElement)document.DocumentElement.SelectSingleNode("TimeInfo");
        }
    }
}
