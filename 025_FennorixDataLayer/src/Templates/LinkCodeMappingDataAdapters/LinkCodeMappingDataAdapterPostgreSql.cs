using System;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.LinkCodeMappingDataAdapters
{
    /// <summary>
    /// The codes of shortened links on PostgreSQL (table linkcode), as LinkCodeMappingDataAdapter
    /// keeps them on SQL Server: a code read back is deleted once it is older than today.
    /// </summary>
    public class LinkCodeMappingDataAdapterPostgreSql : ILinkCodeMappingDataAdapter
    {
        public string GetOriginalLink(string code)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                // Read throws when the code is unknown, so the delete below runs only for a code
                // that was found.
                string link = Read("SELECT link FROM linkcode WHERE code = @value", code, context);
                // Only that code is deleted, and only when it was added before today's date. A
                // code saved today survives its reads; one saved earlier is returned once more and
                // then removed.
                DataAccessHelper.ExecuteNonQuery("DELETE FROM linkcode WHERE date_added < @today AND code = @code", context,
                    DataAccessHelper.CreateParameter(context, "today", TimestampFactory.Instance.Now.Date), DataAccessHelper.CreateParameter(context, "code", code));
                return link;
            }
        }

        public void Save(string code, string link)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                try
                {
                    DataAccessHelper.ExecuteNonQuery("INSERT INTO linkcode (link, code, date_added) VALUES (@link, @code, @added)", context,
                        DataAccessHelper.CreateParameter(context, "link", link), DataAccessHelper.CreateParameter(context, "code", code),
                        DataAccessHelper.CreateParameter(context, "added", TimestampFactory.Instance.Now));
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as InvalidOperationException with the same message,
                    // and the original is kept as the inner exception.
                    throw new InvalidOperationException(ex.Message, ex);
                }
            }
        }

        public string GetCode(string link)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                return Read("SELECT code FROM linkcode WHERE link = @value", link, context);
            }
        }

        /// <summary>
        /// The last value the query reads; ObjectNotFoundException when it reads none or an empty one.
        /// </summary>
        private static string Read(string sql, string value, DataAccessContext context)
        {
            string found = string.Empty;
            using (System.Data.IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, DataAccessHelper.CreateParameter(context, "value", value)))
            {
                // With several rows the last one read wins; a NULL or empty value throws like a
                // missing row.
                while (reader.Read())
                    found = reader.IsDBNull(0) ? null : reader.GetString(0);
            }
            if (string.IsNullOrEmpty(found))
                throw new ObjectNotFoundException();
            return found;
        }
    }
}
