using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Fennorix.BusinessLayer.Messages
{
    /// <summary>
    /// Base of the typed DataSet messages: each builds its tables and relations in its constructor,
    /// and a serialized copy (schema and diffgram) is read back into those same typed tables.
    /// Tables are found by name, so clones and merges keep working.
    /// </summary>
    [Serializable]
    public abstract class MessageDataSet : DataSet
    {
        protected MessageDataSet(string name)
        {
            DataSetName = name;
        }

        /// <summary>
        /// Reads the rows of a serialized copy into the tables built by the constructor.
        /// </summary>
        protected void ReadSerializedData(SerializationInfo info)
        {
            string diffGram = info.GetString("XmlDiffGram");
            if (string.IsNullOrEmpty(diffGram))
                return;

            using (StringReader reader = new StringReader(diffGram))
            {
                ReadXml(new XmlTextReader(reader), XmlReadMode.DiffGram);
            }
        }

        /// <summary>
        /// Links child rows to their parent row by key, without constraints, nested in the XML.
        /// </summary>
        protected void AddRelation(string name, DataColumn parentColumn, DataColumn childColumn)
        {
            Relations.Add(new DataRelation(name, parentColumn, childColumn, false) { Nested = true });
        }
    }

    /// <summary>
    /// Base of the tables of the typed DataSet messages: rows are created as TRow, and the table
    /// enumerates its rows as TRow.
    /// </summary>
    [Serializable]
    public abstract partial class MessageDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        protected MessageDataTable(string name)
        {
            TableName = name;
        }

        protected MessageDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        protected void AddColumn(string name, Type type)
        {
            Columns.Add(name, type);
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        public IEnumerator<TRow> GetEnumerator()
        {
            foreach (DataRow row in Rows)
                yield return (TRow)row;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Base of the rows of the typed DataSet messages: a column read while it holds DBNull throws,
    /// as a typed row does.
    /// </summary>
    public abstract class MessageDataRow : DataRow
    {
        protected MessageDataRow(DataRowBuilder builder) : base(builder)
        {
        }

        protected T Get<T>(string column)
        {
            object value = this[column];
            if (value is DBNull)
                throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.");
            return (T)value;
        }
    }
}
