/*
 * Extends the package creation model with a BPMN flag, the ids of the template and version picked
 * as a pattern, and the template versions offered as patterns. Every member reads and writes its
 * field directly.
 */
using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class NewTemplateVersionViewModel : NewPackageViewModel
    {
        private bool _isBpmn;
        private Guid _templatePatternId;
        private Guid _templateVersionPatternId;

        /// <summary>
        /// Has no initializer, so it reads null until a caller assigns a list.
        /// </summary>
        private List<TemplateVersionModel> _templateVersionPatterns;

        public bool IsBpmn
        {
            get { return _isBpmn; }
            set { _isBpmn = value; }
        }

        public Guid TemplatePatternId
        {
            get { return _templatePatternId; }
            set { _templatePatternId = value; }
        }

        public Guid TemplateVersionPatternId
        {
            get { return _templateVersionPatternId; }
            set { _templateVersionPatternId = value; }
        }

        public List<TemplateVersionModel> TemplateVersionPatterns
        {
            get { return _templateVersionPatterns; }
            set { _templateVersionPatterns = value; }
        }
    }
}
