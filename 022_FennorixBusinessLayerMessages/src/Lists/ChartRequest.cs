/*
 * Describes a chart query over a package: an aggregate function applied to one measure column,
 * grouped by a list of dimension columns, narrowed by a filter list and a filter expression. Every
 * setting is a plain field with no validation or defaults beyond the type's own, so lists stay
 * null until set. It fills the IPackageRequest shape with a settable package identifier and a
 * fixed correlative value.
 */
using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Lists
{
    [Serializable()]
    public class ChartRequest : BaseRequestWithSession, IPackageRequest
    {
        private Guid packageId_ = default(Guid);

        public Guid PackageId
        {
            get
            {
                return this.packageId_;
            }
            set
            {
                this.packageId_ = value;
            }
        }

        /// <summary>
        /// Starts at the enum's zero value, so leaving it unset still selects whichever function
        /// that is.
        /// </summary>
        private Qframework.Common.AggregateFunction aggregation_ = default(Qframework.Common.AggregateFunction);

        public Qframework.Common.AggregateFunction Aggregation
        {
            get
            {
                return this.aggregation_;
            }
            set
            {
                this.aggregation_ = value;
            }
        }
        
        private List<FilterCondition> filters_;

        public List<FilterCondition> Filters
        {
            get
            {
                return this.filters_;
            }
            set
            {
                this.filters_ = value;
            }
        }

        private FilterExpression filterExpression_;

        public FilterExpression FilterExpression
        {
            get
            {
                return this.filterExpression_;
            }
            set
            {
                this.filterExpression_ = value;
            }
        }

        private ColumnDescriptionBase measure_;

        public ColumnDescriptionBase Measure
        {
            get
            {
                return this.measure_;
            }
            set
            {
                this.measure_ = value;
            }
        }

        private List<ColumnDescriptionBase> dimensions_;

        public List<ColumnDescriptionBase> Dimensions
        {
            get
            {
                return this.dimensions_;
            }
            set
            {
                this.dimensions_ = value;
            }
        }

        /// <summary>
        /// Get-only and fixed at -1, so this request never carries a real correlative number,
        /// unlike the settable one on PackageListRequest.
        /// </summary>
        public long PackageCorrelativeId
        {
            get { return -1; }
        }
    }
}
