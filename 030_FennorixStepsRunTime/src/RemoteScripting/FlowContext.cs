using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fennorix.Steps.Configuration.Scripting;

namespace Fennorix.Steps.RunTime.RemoteScripting
{
    /// <summary>
    /// The flow a script runs on, as the script sees it: its data (typed by their template data),
    /// roles and attachments.
    /// </summary>
    [Serializable]
    public class FlowContext : IFlowContext
    {
        /// <summary>
        /// Empty instance for the serializer; the other constructor fills it from a loaded flow.
        /// </summary>
        public FlowContext()
        {
        }

        public FlowContext(BusinessLayer.Flows.Flow flow)
        {
            FlowCorrelativeID = flow.CorrelativeId;
            FlowID = flow.Id;
            VersionID = flow.TemplateVersionId;
            // TemplateID is Guid.Empty when the flow's version is not loaded, not an error.
            TemplateID = flow.TemplateVersion == null ? Guid.Empty : flow.TemplateVersion.TemplateId;
            Name = flow.Name;
            Description = flow.Description;
            StartDate = flow.TimeStarted;
            StarterUserID = flow.StarterUser == null ? Guid.Empty : flow.StarterUser.Id;
            foreach (var data in flow.Data)
            {
                // Each stored text is turned into the data's type, e.g. "12" for an int data
                // becomes 12.
                var values = data.Values.Select(v => new DataInstance { Value = ToValue(v.Value, data.DataType) }).ToList();
                // Value mirrors the first of Values, so single-valued data reads directly; it is
                // null when the data has no values.
                Data.Add(new Data { Id = data.DataId, Name = data.TemplateData.Name, DataType = data.DataType, Values = values, Value = values.Count == 0 ? null : values[0].Value });
            }
            // A role's Id is the template role id, not the flow role's own id, so GetRole(Guid)
            // takes template role ids.
            Roles.AddRange(flow.Roles.Select(r => new Role { Id = r.TemplateRole, Name = r.Name }));
            Attachments.AddRange(flow.Attachments.Select(a => new Attachment { Id = a.Id, Name = a.Name }));
        }

        public long FlowCorrelativeID { get; set; }

        public Guid FlowID { get; set; }

        public Guid TemplateID { get; set; }

        public Guid VersionID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public byte Importance { get; set; }

        public byte Progress { get; set; }

        public string Flag { get; set; }

        public DateTime StartDate { get; set; }

        public Guid StarterUserID { get; set; }

        public List<Data> Data { get; } = new List<Data>();

        public List<Role> Roles { get; } = new List<Role>();

        public List<Attachment> Attachments { get; } = new List<Attachment>();

        public FlowStage CurrentStage { get; set; }

        public Attachment GetAttachment(Guid id)
        {
            // These lookups return the first match or null; with duplicate names the earlier one
            // wins.
            return Attachments.Find(a => a.Id == id);
        }

        public Attachment GetAttachment(string name)
        {
            return Attachments.Find(a => a.Name == name);
        }

        public Data GetData(Guid id)
        {
            return Data.Find(d => d.Id == id);
        }

        public Data GetData(string name)
        {
            return Data.Find(d => d.Name == name);
        }

        public Role GetRole(Guid id)
        {
            return Roles.Find(r => r.Id == id);
        }

        public Role GetRole(string name)
        {
            return Roles.Find(r => r.Name == name);
        }

        /// <summary>
        /// A stored value as its data type, or as the text when it does not read as one.
        /// </summary>
        private static object ToValue(string value, Type dataType)
        {
            if (value == null || dataType == typeof(string))
                return value;
            try
            {
                // DateTime text goes through DateTimeOffset so a stated offset is honoured: a time
                // with +02:00 becomes the UTC time two hours earlier.
                return dataType == typeof(DateTime) ? DateTimeOffset.Parse(value, CultureInfo.InvariantCulture).UtcDateTime : Convert.ChangeType(value, dataType, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // Only FormatException falls back to the text; an out-of-range number
                // (OverflowException) or a non-convertible type (InvalidCastException) propagates.
                return value;
            }
        }
    }
}
