/*
 * Extends the package creation model with a BPMN flag, the id of the template picked as a pattern,
 * the templates offered as patterns and a flag for creating a parent package. Every member reads
 * and writes its field directly.
 */
using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class NewTemplateViewModel : NewPackageViewModel
    {
        private bool _isBpmn;
        private Guid _templatePatternId;

        /// <summary>
        /// Reads null until assigned. The parent package flag below defaults to false.
        /// </summary>
        private List<TemplateModel> _templatePatterns;
        private bool _createParentPackage;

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

        public List<TemplateModel> TemplatePatterns
        {
            get { return _templatePatterns; }
            set { _templatePatterns = value; }
        }

        public bool CreateParentPackage
        {
            get { return _createParentPackage; }
            set { _createParentPackage = value; }
        }
    }
}
