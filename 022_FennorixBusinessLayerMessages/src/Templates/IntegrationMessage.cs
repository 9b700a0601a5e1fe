using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The integrations a package declares, one Integration row each (Id, Name, Description, Configuration).
    /// </summary>
    [Serializable]
    public class IntegrationMessage : MessageDataSet
    {
        public IntegrationMessage() : base("IntegrationMessage")
        {
            // A DataColumn made from a name alone holds strings, so all four columns,
            // Configuration too, are strings. The rows are plain DataRow objects.
            Tables.Add("Integration").Columns.AddRange(new[] { new DataColumn("Id"), new DataColumn("Name"), new DataColumn("Description"), new DataColumn("Configuration") });
        }

        protected IntegrationMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        public DataTable Integration
        {
            get { return Tables["Integration"]; }
        }
    }
}
