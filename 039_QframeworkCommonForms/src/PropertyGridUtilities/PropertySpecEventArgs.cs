using System;

namespace Qframework.Common.Forms.PropertyGridUtilities
{
    /// <summary>
    /// This class is used to hold the event informations when the property
    /// is about to get/set.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so handlers can read the descriptor but cannot swap it.
        /// </summary>
        private PropertySpec property;
        private object val;

        /// <summary>
        /// Initialize property change event args instance
        /// </summary>
        /// <param name="property">The property descriptor</param>
        /// <param name="val">New value value or returned property value.</param>
        public PropertySpecEventArgs(PropertySpec property, object val)
        {
            this.property = property;
            Value = val;
        }

        /// <summary>
        /// Read only access to the property descriptor
        /// </summary>
        public PropertySpec Property
        {
            get { return property; }
        }

        /// <summary>
        /// Returned/New value of the property.
        /// </summary>
        public object Value
        {
            get { return val; }
            // Writable so one instance carries the value both ways; a handler may replace it
            // before the caller reads it back.
            set { val = value; }
        }
    }
}
