/*
 * Serializable response describing a template pattern through its identity, display text, two
 * flags, an optional category and ordering, and a key.
 */
using Fennorix.Common;
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class TemplatePatternResponse
    {
        private Guid id;
        private string name;
        private string description;
        private bool isVersion;
        private bool isBpmn;
        /// <summary>
        /// Nullable, so a response can carry no category at all instead of the enum's zero value.
        /// </summary>
        private TemplatePatternCategory? category;
        /// <summary>
        /// Nullable as well; null means no order was given, which differs from an order of zero.
        /// </summary>
        private int? visibilityOrder;
        private string key;

        public Guid Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public string Description { get => description; set => description = value; }
        public bool IsVersion { get => isVersion; set => isVersion = value; }
        public bool IsBpmn { get => isBpmn; set => isBpmn = value; }
        public TemplatePatternCategory? Category { get => category; set => category = value; }
        public int? VisibilityOrder { get => visibilityOrder; set => visibilityOrder = value; }
        public string Key { get => key; set => key = value; }
    }
}
