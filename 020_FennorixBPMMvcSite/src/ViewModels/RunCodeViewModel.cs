/*
 * Carries a script from the code editor, with its language and flags, plus the names of the items
 * it may refer to, grouped by kind.
 */
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// The code editor's script to compile or run, with the names of the items it may read.
    /// </summary>
    public class RunCodeViewModel
    {
        public string SourceCode { get; set; }
        public ScriptingLanguage Language { get; set; }
        public bool IsEvaluationScript { get; set; }
        public bool IsTest { get; set; }
        /// <summary>
        /// The initializers here and in SelectableItemsViewModel make the holder and each of its
        /// lists start empty, not null, when nothing assigns them.
        /// </summary>
        public SelectableItemsViewModel SelectableItems { get; set; } = new SelectableItemsViewModel();

        public class SelectableItemsViewModel
        {
            public List<string> DataModels { get; set; } = new List<string>();
            public List<string> RoleModels { get; set; } = new List<string>();
            public List<string> TemplateParameterModels { get; set; } = new List<string>();
            public List<string> DomainModels { get; set; } = new List<string>();
            public List<string> ParameterModels { get; set; } = new List<string>();
        }
    }
}
