using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// The CAML query builder's fields of a SharePoint list, by name.
    /// </summary>
    public class CamlQueryBuilderModel
    {
        public Dictionary<string, FieldItemModel> Fields { get; set; }

        public SharePointBaseListConnectionPropertiesModel SPConfig { get; set; }
    }
}
