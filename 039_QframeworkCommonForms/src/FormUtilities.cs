using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qframework.Common.DataUtilities;

namespace Qframework.Common.Forms
{
    public static class FormUtilities
    {
        /// <summary>
        /// Lists every value of the type of enumValue, which only chooses the type; duplicates in
        /// ignoredItems are harmless.
        /// </summary>
        public static IEnumerable<ListViewItem> EnumToListItemWithEvents(IEnumerable<Enum> ignoredItems, Enum enumValue, GlobalizationHelper ghelper)
        {
            var ignored = new HashSet<Enum>(ignoredItems);
            // Values with the same underlying number appear once per declared name.
            foreach (Enum val in Enum.GetValues(enumValue.GetType()))
            {
                if (ignored.Contains(val))
                {
                    continue;
                }
                yield return new ListViewItemWithEvents<Enum>(GlobalizationHelper.GetFriendlyName(val, ghelper), val);
            }
        }
    }
}
