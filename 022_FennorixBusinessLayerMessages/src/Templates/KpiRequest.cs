/*
 * Carries a session-bound request to compute one KPI value for a package: the formula to evaluate,
 * the filter conditions and filter expression that narrow the data, and a count of decimals.
 * PackageCorrelativeId is fixed at -1 and has no setter, so callers cannot choose a version.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Lists;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class KpiRequest : BaseRequestWithSession, IPackageRequest
    {
        private Guid _packageId;
        private FormulaMessage _formula;
        private List<FilterCondition> _filters;
        private FilterExpression _filterExpression;
        private int _decimals;

        public Guid PackageId { get => _packageId; set => _packageId = value; }
        public FormulaMessage Formula { get => _formula; set => _formula = value; }
        /// <summary>
        /// Filters is not initialised, so it stays null until a caller assigns a list.
        /// </summary>
        public List<FilterCondition> Filters { get => _filters; set => _filters = value; }
        public FilterExpression FilterExpression { get => _filterExpression; set => _filterExpression = value; }
        public int Decimals { get => _decimals; set => _decimals = value; }

        /// <summary>
        /// La solicitud de KPI no utiliza versiones, por lo tanto el valor de PackageCorrelativeId no es utilizado.
        /// </summary>
        public long PackageCorrelativeId => -1;
    }
}
