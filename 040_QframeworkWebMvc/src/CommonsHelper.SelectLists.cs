using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Web.Mvc;
using Qframework.Common;

namespace Qframework.Web.Mvc
{
    public static partial class CommonsHelper
    {
        /// <summary>
        /// Adds the members of the enum but the excluded ones, each by name with its localized name;
        /// the selected one is chosen, else the default.
        /// </summary>
        public static void FillSelectListItemListWithEnumerator<T>(ResourceManager resourceManager, List<SelectListItem> items, T selected, T defaultValue, params T[] excluded) where T : struct, Enum
        {
            var members = Enum.GetValues(typeof(T)).Cast<T>().Where(member => !excluded.Contains(member)).ToList();
            var chosen = members.Contains(selected) ? selected : defaultValue;
            items.AddRange(members.Select(member => new SelectListItem { Value = member.ToString(), Text = member.GetFriendlyName(resourceManager), Selected = member.Equals(chosen) }));
        }
    }
}
