/*
 * Stores pairs of short code and link in the linkcode table and looks them up in either direction,
 * each method in a data context it opens and disposes itself. The SQL is built as text, with each
 * value passed through StringClean and dates through ForDateTime or ForDate. Reading a link by its
 * code also runs DeleteCode on that code before the link is returned.
 */
using System;
using System.Linq;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.LinkCodeMappingDataAdapters
{
    ///<inheritdoc/>
    public class LinkCodeMappingDataAdapter : ILinkCodeMappingDataAdapter
    {
        private const string TableName = "[linkcode]";

        ///<inheritdoc/>
        public string GetOriginalLink(string code)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                string query = $"SELECT link FROM {TableName} WHERE code = '{DataAccessHelper.StringClean(code)}'";
                System.Data.IDataReader dr = DataAccessHelper.ExecuteReaderQuery(query, context);

                string link = string.Empty;
                // When several rows match, the last one read wins; no row or an empty link ends in
                // ObjectNotFoundException.
                while (dr.Read())
                {
                    link = dr.ReadStringOrDefault("link");
                }
                if (String.IsNullOrEmpty(link))
                {
                    throw new ObjectNotFoundException();
                }
                DeleteCode(code, context);
                return link;
            }
        }

        ///<inheritdoc/>
        public void Save(string code, string link)
        {
            string query = $"INSERT INTO {TableName} (link, code, date_added) VALUES ('{DataAccessHelper.StringClean(link)}', '{DataAccessHelper.StringClean(code)}', '{DataAccessHelper.ForDateTime(TimestampFactory.Instance.Now)}')";
            using (DataAccessContext context = new DataAccessContext())
            {
                try
                {
                    DataAccessHelper.ExecuteNonQuery(query, context);
                }
                catch (Exception ex)
                {
                    // Any failure of the insert reaches callers as InvalidOperationException, with
                    // the original message and the original exception as inner exception.
                    throw new InvalidOperationException(ex.Message, ex);
                }
            }
        }

        ///<inheritdoc/>
        public string GetCode(string link)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                string query = $"SELECT code FROM {TableName} WHERE link = '{DataAccessHelper.StringClean(link)}'";

                System.Data.IDataReader dr = DataAccessHelper.ExecuteReaderQuery(query, context);

                string code = string.Empty;
                // Same last-row-wins rule as GetOriginalLink.
                while (dr.Read())
                {
                    code = dr.ReadStringOrDefault("code");
                }

                if (String.IsNullOrEmpty(code))
                {
                    throw new ObjectNotFoundException();
                }

                return code;
            }
        }

        private static void DeleteCode(string code, DataAccessContext context)
        {
            // The row is deleted only when its date_added is earlier than the value ForDate gives
            // for now, so a code whose row is not that old stays readable after this call.
            string deleteQuery = $"DELETE from {TableName} WHERE date_added < '{DataAccessHelper.ForDate(TimestampFactory.Instance.Now, true)}' AND code = '{DataAccessHelper.StringClean(code)}'";
            DataAccessHelper.ExecuteNonQuery(deleteQuery, context);
        }
    }
}
