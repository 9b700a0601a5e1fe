using System;
using System.Collections.Generic;

namespace Qframework.BusinessLayer.Messages.Interaction
{
    /// <summary>
    /// A message that carries the values of an interaction: its simple data and its data lines, each
    /// data found by its id.
    /// </summary>
    [Serializable]
    public class InteractionMessage
    {
        private List<DataMessageBase> data = new List<DataMessageBase>();
        private List<DataLineMessage> lines = new List<DataLineMessage>();

        /// <summary>
        /// The simple data, outside any line.
        /// </summary>
        public List<DataMessageBase> Data { get { return data; } set { data = value; } }

        /// <summary>
        /// The data lines, each holding its own data.
        /// </summary>
        public List<DataLineMessage> Lines { get { return lines; } set { lines = value; } }

        /// <summary>
        /// The simple data with this id, or null.
        /// </summary>
        public DataMessageBase GetSimpleData(Guid dataId)
        {
            return Data == null ? null : Data.Find(d => d.DataId == dataId);
        }

        /// <summary>
        /// The data with this id in the line of this line block, or null.
        /// </summary>
        public DataMessageBase GetLineData(string lineBlock, Guid dataId)
        {
            if (Lines == null)
                return null;

            DataLineMessage line = Lines.Find(l => l.LineBlock == lineBlock);
            return line == null || line.Data == null ? null : line.Data.Find(d => d.DataId == dataId);
        }

        /// <summary>
        /// The data with this id: the simple data first, else the first line that holds it; null when
        /// none does.
        /// </summary>
        public DataMessageBase GetData(Guid dataId)
        {
            DataMessageBase found = GetSimpleData(dataId);
            if (found != null || Lines == null)
                return found;

            foreach (DataLineMessage line in Lines)
            {
                found = line.Data == null ? null : line.Data.Find(d => d.DataId == dataId);
                if (found != null)
                    return found;
            }

            return null;
        }
    }
}
