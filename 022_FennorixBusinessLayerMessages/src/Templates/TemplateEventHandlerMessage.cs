using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The event handlers a package declares, one TemplateEventHandler row each (Id, Name, Description, Configuration).
    /// </summary>
    [Serializable]
    public class TemplateEventHandlerMessage : MessageDataSet
    {
        public TemplateEventHandlerMessage() : base("TemplateEventHandlerMessage")
        {
            // A DataColumn made from a name alone holds strings, so all four columns are strings.
            // Rows here are plain DataRow objects, not typed rows.
            Tables.Add("TemplateEventHandler").Columns.AddRange(new[] { new DataColumn("Id"), new DataColumn("Name"), new DataColumn("Description"), new DataColumn("Configuration") });
        }

        protected TemplateEventHandlerMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        public DataTable TemplateEventHandler
        {
            get { return Tables["TemplateEventHandler"]; }
        }
    }
}
