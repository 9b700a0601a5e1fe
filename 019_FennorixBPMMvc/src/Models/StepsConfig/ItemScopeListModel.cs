using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// The scope instances of a process, as its properties panel lists them.
    /// </summary>
    public class ItemScopeListModel
    {
        public ItemScopeListModel(List<ItemScopeModel> scopes)
        {
            Scopes = scopes ?? new List<ItemScopeModel>();
        }

        public List<ItemScopeModel> Scopes { get; }
    }
}
