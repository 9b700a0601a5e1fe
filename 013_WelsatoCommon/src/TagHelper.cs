using System;
using System.Collections.Generic;

namespace Welsato.Common
{
    /// <summary>
    /// Builds placeholder tags, and turns the tags of a procedure's data fields from the field
    /// names the user sees into the ids that are stored, and back.
    /// </summary>
    public class TagHelper
    {
        public TagHelper(Dictionary<Guid, string> idsToNames)
        {
            IdsToNames = idsToNames;
        }

        /// <summary>
        /// The procedure's data fields: id to name.
        /// </summary>
        public Dictionary<Guid, string> IdsToNames { get; }

        public static string GenerateTag(TagType tagType, string value)
        {
            return "[" + tagType + "." + value + "]";
        }

        public string ReplaceIdsWithNames(string text)
        {
            foreach (KeyValuePair<Guid, string> field in IdsToNames)
                text = text?.Replace(GenerateTag(TagType.Attribute, field.Key.ToString()), GenerateTag(TagType.Attribute, field.Value));
            return text;
        }

        public string ReplaceNamesWithIds(string text)
        {
            foreach (KeyValuePair<Guid, string> field in IdsToNames)
                text = text?.Replace(GenerateTag(TagType.Attribute, field.Value), GenerateTag(TagType.Attribute, field.Key.ToString()));
            return text;
        }
    }
}
