/*
 * Describes one named data item by identifier, type name held as text, array flag and string
 * values; the class does no checks, so IsArray and the length of Values can disagree.
 */
using System;

namespace Fennorix.Export.Messages.Flows
{
    [Serializable]
    [System.CLSCompliant(true)]
    public class DataMessage
    {
        /// <summary>
        /// Reads as Guid.Empty until set.
        /// </summary>
        public Guid DataId
        {
            get { return dataId; }
            set { dataId = value; }
        }
        private Guid dataId;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string name;
        public bool IsArray
        {
            get { return isArray; }
            set { isArray = value; }
        }
        private bool isArray;
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        private string dataType;
        public string[] Values
        {
            get { return values; }
            set { values = value; }
        }
        private string[] values;
    }
}
