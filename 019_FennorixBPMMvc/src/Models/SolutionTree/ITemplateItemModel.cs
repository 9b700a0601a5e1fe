using System;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// An item of a template (data, role, step, parameter, validation ...) inside its container.
    /// </summary>
    public interface ITemplateItemModel
    {
        Guid Id { get; }

        Guid ContainerId { get; }

        TemplateItemType ItemType { get; }
    }
}
