/*
 * Declares the scope settings a step configuration carries: data and role scopes keyed by Guid,
 * line scopes keyed by string, plus attachment, comment and ordered-group settings.
 */
using Qframework.Common.Collections;
using Fennorix.Steps.Configuration.ItemConfiguration;
using System;

namespace Fennorix.Steps.Configuration.Interfaces
{
    public interface IScopedConfig
    {
        XmlSerializableDictionary<Guid, ScopedItem> DataScope { get; set; }
        XmlSerializableDictionary<Guid, ScopedItem> RolesScope { get; set; }
        XmlSerializableDictionary<string, LineConfig> LineScope { get; set; }
        AttachmentsConfig AttachmentsConfiguration { get; set; }
        CommentsConfig CommentsConfiguration { get; set; }
        XmlSerializableDictionary<string, OrderedGroupConfig> OrderedGroups { get; set; }
    }
}
