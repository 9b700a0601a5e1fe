/*
 * Returns the chart's column layout as one measure item and a list of dimension items, matching
 * the Measure/Dimensions split of ChartRequest. Each item carries a key, display text, a data type
 * name and a flag; all fields are plain settable values with no defaults beyond the type's own.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Lists
{
    [Serializable()]
    public class ChartResponse
    {
        /// <summary>
        /// Nested and marked Serializable itself, since marking the outer class does not extend to
        /// types it references.
        /// </summary>
        [Serializable()]
        public class ChartResponseItem
        {
            private string key_;

            public string Key
            {
                get
                {
                    return this.key_;
                }
                set
                {
                    this.key_ = value;
                }
            }

            private string text_;

            public string Text
            {
                get
                {
                    return this.text_;
                }
                set
                {
                    this.text_ = value;
                }
            }

            /// <summary>
            /// Starts false, so an item not set explicitly reports no need for a data description.
            /// </summary>
            private bool requiresDataDescription_ = default(bool);

            public bool RequiresDataDescription
            {
                get
                {
                    return this.requiresDataDescription_;
                }
                set
                {
                    this.requiresDataDescription_ = value;
                }
            }

            private string dataType_;

            public string DataType
            {
                get
                {
                    return this.dataType_;
                }
                set
                {
                    this.dataType_ = value;
                }
            }
        }

        private ChartResponseItem measure_;

        public ChartResponseItem Measure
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

        /// <summary>
        /// Null until assigned; no capacity or ordering rule is enforced here.
        /// </summary>
        private List<ChartResponseItem> dimensions_;

        public List<ChartResponseItem> Dimensions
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
    }
}
