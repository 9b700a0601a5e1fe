/*
 * Names one list column by a string identifier, with no validation of its value.
 */
using System;

namespace Fennorix.Export.Messages.Lists
{
    [Serializable]
    public class ColumnDescriptionMessage
    {
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string id;
    }
}
