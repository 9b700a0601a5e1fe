/*
 * Flattens a solution's tree of packages and templates into one lazily produced sequence of
 * templates. Solution walks its top-level PackageList, and each SolutionPackage walks its
 * Subitems, recursing into nested packages so templates come out depth-first in list order; other
 * node kinds yield nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Qframework.Client;
using Qframework.Common;
using Fennorix.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Models;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Fennorix.ComponentIntegration;
using Welsato.BusinessLayer.Messages;
using Fennorix.Application.Bpm;
using Fennorix.Export.Messages;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// solution business object
    /// </summary>
    public partial class Solution
    {
        /// <summary>
        /// Gets the template enumerator - general purpose enumerator for all templates
        /// </summary>
        public IEnumerable<SolutionTemplate> GetTemplateEnumerator()
        {
            foreach (SolutionNode item in this.PackageList)
            {
                if (item is SolutionPackage)
                {
                    // A nested package's templates are yielded in place, before any later sibling:
                    // for example [A, P{B, C}, D] gives A, B, C, D.
                    foreach (SolutionTemplate temp in ((SolutionPackage)item).GetEnumerator())
                    {
                        yield return temp;
                    }
                }

                if (item is SolutionTemplate)
                    yield return (SolutionTemplate)item;
            }
        }
    }

    /// <summary>
    /// solution package element in bpm solutions
    /// </summary>
    [Serializable]
    public partial class SolutionPackage : SolutionNode
    {
        /// <summary>
        /// Same walk as Solution.GetTemplateEnumerator but over Subitems, calling itself for each
        /// nested package, so nesting depth sets recursion depth.
        /// </summary>
        public IEnumerable<SolutionTemplate> GetEnumerator()
        {
            foreach (SolutionNode item in this.Subitems)
            {
                if (item is SolutionPackage)
                {
                    foreach (SolutionTemplate temp in ((SolutionPackage)item).GetEnumerator())
                    {
                        yield return temp;
                    }
                }

                if (item is SolutionTemplate)
                    yield return (SolutionTemplate)item;
            }
        }
    }
}
