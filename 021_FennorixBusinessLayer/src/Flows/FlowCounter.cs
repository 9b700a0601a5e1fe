using System;
using Qframework.Common.EntityInfo;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// This class represent a counter.
    /// The purpose of a counter is keep track of a value which 
    /// can be used in a formel or compare.
    /// For example keeping a running total or keep track of a number
    /// a loan applicant has defaulted on loans.
    /// </summary>
    public class FlowCounter : FlowItem
    {
        private String _name;
        /// <summary>
        /// Which name to save the value under
        /// </summary>
        public String Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Value is a 32-bit int that starts at 0. A running total past int.MaxValue
        /// (2,147,483,647) wraps to a negative number unless checked arithmetic is used.
        /// </summary>
        private int _value;
        /// <summary>
        /// The value of the counter
        /// </summary>
        public int Value { get { return _value; } set { _value = value; } }
    }

}
