using System;
using System.Text.RegularExpressions;
using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// Replaces the tags of a text with the flow's values: {{FlowId}}, {{FlowName}}, and
    /// {{name}} for the values of the flow data item of that name, joined by ';'. An unknown tag
    /// is left as it is.
    /// </summary>
    public static class TagMatchEvaluator
    {
        private static readonly Regex TagRegex = new Regex(@"\{\{\s*([^{}]+?)\s*\}\}", RegexOptions.Compiled);

        public static bool HasTag(string text)
        {
            return text != null && TagRegex.IsMatch(text);
        }

        public static string ReplaceTags(string text, Flow flow, Guid tenantId, DataAccessContext context)
        {
            if (string.IsNullOrEmpty(text) || flow == null)
                return text;
            return TagRegex.Replace(text, match =>
            {
                string name = match.Groups[1].Value;
                if (name.Equals("FlowId", StringComparison.OrdinalIgnoreCase))
                    return flow.Id.ToString();
                if (name.Equals("FlowName", StringComparison.OrdinalIgnoreCase))
                    return flow.Name ?? string.Empty;
                FlowData data = flow.Data.Find(d => d.TemplateData != null && string.Equals(d.TemplateData.Name, name, StringComparison.OrdinalIgnoreCase));
                if (data == null)
                    return match.Value;
                return string.Join(";", data.Values.ConvertAll(v => v.Value));
            });
        }
    }
}
