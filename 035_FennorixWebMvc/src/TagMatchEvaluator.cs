using System;
using System.Linq;
using System.Text.RegularExpressions;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// Replaces the tags of a text with a flow form's values: {{FlowId}}, {{FlowName}},
    /// {{StepName}}, and {{name}} for the values of the data item of that name, joined by ';'. An
    /// unknown tag is left as it is.
    /// </summary>
    public static class TagMatchEvaluator
    {
        private static readonly Regex TagRegex = new Regex(@"\{\{\s*([^{}]+?)\s*\}\}", RegexOptions.Compiled);

        public static bool HasTag(string text)
        {
            return text != null && TagRegex.IsMatch(text);
        }

        public static string ReplaceTags(string text, FlowModel flow, FlowStepModel step)
        {
            if (string.IsNullOrEmpty(text) || flow == null)
                return text;
            return TagRegex.Replace(text, match =>
            {
                string name = match.Groups[1].Value;
                if (name.Equals("FlowId", StringComparison.OrdinalIgnoreCase))
                    return flow.FlowId.ToString();
                if (name.Equals("FlowName", StringComparison.OrdinalIgnoreCase))
                    return flow.FlowName ?? string.Empty;
                if (step != null && name.Equals("StepName", StringComparison.OrdinalIgnoreCase))
                    return step.FlowStepName ?? string.Empty;
                var data = flow.Data.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
                return data == null ? match.Value : string.Join(";", data.Values.Select(v => v.Value));
            });
        }
    }
}
