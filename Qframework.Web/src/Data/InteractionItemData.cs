using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Qframework.Web.Data
{
    /// <summary>
    /// The values of one data of a form interaction, one per instance; it reads and writes the
    /// values of the interaction message's data.
    /// </summary>
    public class InteractionItemData
    {
        public InteractionItemData(DataMessageBase message)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
            if (Message.Values == null)
            {
                Message.Values = new List<string>();
            }
        }

        public DataMessageBase Message { get; }

        public Guid DataId => Message.DataId;

        public int Count => Message.Values.Count;

        /// <summary>
        /// The value of the instance; null for an instance that has none.
        /// </summary>
        public string GetValueAt(long instance)
        {
            return instance >= 0 && instance < Message.Values.Count ? Message.Values[(int)instance] : null;
        }

        /// <summary>
        /// Sets the value of the instance; the instances before it that have no value get null.
        /// </summary>
        public void SetValueAt(long instance, string value)
        {
            if (instance < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(instance));
            }

            while (Message.Values.Count <= instance)
            {
                Message.Values.Add(null);
            }

            Message.Values[(int)instance] = value;
        }
    }
}
