using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplatePatternDataAdapters
{
    /// <summary>
    /// The template and version patterns of the installation, in portable SQL.
    /// </summary>
    public class TemplatePatternDataAdapter : ITemplatePatternDataAdapter
    {
        /// <summary>
        /// Read fetches these columns by ordinal 0 to 7, so their order here must stay as it is.
        /// </summary>
        private const string Columns = "SELECT id, name, is_bpmn, is_version, category, visibility_order, default_language, pattern_xml FROM template_pattern ";

        public List<TemplatePattern> GetAllTemplates(DataAccessContext context)
        {
            // The key false is not a Guid, so this query runs without parameters.
            return Read(Columns + "WHERE NOT is_version ORDER BY visibility_order, name", context, false);
        }

        public List<TemplatePattern> GetAllTemplateVersions(DataAccessContext context)
        {
            return Read(Columns + "WHERE is_version ORDER BY visibility_order, name", context, true);
        }

        public TemplatePattern Get(Guid patternId, DataAccessContext context)
        {
            // A Guid key binds @id. Get returns null when no pattern has that id.
            var patterns = Read(Columns + "WHERE id = @id", context, patternId);
            return patterns.Count == 0 ? null : patterns[0];
        }

        private static List<TemplatePattern> Read(string sql, DataAccessContext context, object key)
        {
            var patterns = new List<TemplatePattern>();
            // Only a Guid key adds @id. Any other key runs the SQL without parameters.
            IDataParameter[] parameters = key is Guid ? new IDataParameter[] { DataAccessHelper.CreateParameter(context, "id", key) } : new IDataParameter[0];
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, parameters))
            {
                while (reader.Read())
                {
                    // category holds an enum name. Enum.Parse matches it case-sensitively and
                    // throws on a name the enum lacks.
                    var pattern = new TemplatePattern
                    {
                        Id = reader.GetGuid(0),
                        Name = reader.GetString(1),
                        IsBpmn = reader.GetBoolean(2),
                        IsVersion = reader.GetBoolean(3),
                        Category = reader.IsDBNull(4) ? (TemplatePatternCategory?)null : (TemplatePatternCategory)Enum.Parse(typeof(TemplatePatternCategory), reader.GetString(4)),
                        VisibilityOrder = reader.IsDBNull(5) ? (int?)null : reader.GetInt32(5),
                        DefaultLanguage = reader.GetString(6),
                        PatternXml = reader.IsDBNull(7) ? null : reader.GetString(7),
                        // The table holds no localized texts: a pattern's XML is taken as stored.
                        LocalizedTexts = null,
                    };
                    // The stored name is registered under the default language, which is read
                    // without a null check and used as the key.
                    pattern.LocalizedName[pattern.DefaultLanguage] = pattern.Name;
                    patterns.Add(pattern);
                }
            }
            return patterns;
        }
    }
}
