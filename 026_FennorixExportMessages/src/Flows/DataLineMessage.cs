/*
 * Groups an array of data entries with one line-block string; the array is stored and returned by
 * reference and is null until set.
 */
using System;

namespace Fennorix.Export.Messages.Flows
{
    [Serializable]
    [System.CLSCompliant(true)]
    public class DataLineMessage
    {
        public DataMessage[] Data
        {
            get { return data; }
            set { data = value; }
        }
        private DataMessage[] data;
        public string LineBlock
        {
            get { return lineBlock; }
            set { lineBlock = value; }
        }
        private string lineBlock;
    }
}
