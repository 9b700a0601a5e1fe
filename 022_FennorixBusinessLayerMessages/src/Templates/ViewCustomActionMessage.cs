using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// An action that views of one type offer on their rows.
    /// </summary>
    [Serializable]
    public class ViewCustomActionMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ViewType ViewType { get; set; }
    }
}
