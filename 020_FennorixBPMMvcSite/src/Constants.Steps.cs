/*
 * Holds the string names of the formula builder's and the steps' panel groups and properties, as
 * part of the same static partial class Constants that also lists the flow form groups.
 */
namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The groups and properties of the formula builder's and the steps' panels.
    /// </summary>
    public static partial class Constants
    {
        /// <summary>
        /// Each name must stay unique across every part of the partial class Constants, or
        /// compilation fails; changing a string value changes the key every user of the constant
        /// reads.
        /// </summary>
        public const string GROUP_FORMULA = "Formula";
        public const string GROUP_OPERAND_1 = "Operand1";
        public const string GROUP_OPERAND_2 = "Operand2";
        public const string GROUP_OPERATOR = "Operator";
        public const string GROUP_EQUALSTO = "EqualsTo";
        public const string PROPERTY_TYPE = "Type";
        public const string PROPERTY_FUNCTION = "Function";
        public const string PROPERTY_START_INDEX = "StartIndex";
        public const string PROPERTY_LENGTH = "Length";
        public const string PROPERTY_OPERAND = "Operand";
    }
}
