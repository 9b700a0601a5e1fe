/*
 * Converts between CLR types, their display names from the Resources strings, and
 * IntegrationDataType values. The Document type is handled here in each direction, while
 * GetDataTypeFriendlyName hands every other type to GlobalizationHelper.
 * GetDataTypeFromFriendlyName does the reverse lookup by comparing against the same seven resource
 * names. The methods keep no state and can be called in any order.
 */
using System;
using Fennorix.Common.DataTypes;
using Fennorix.Common.Properties;
using Qframework.Common;

namespace Fennorix.Common
{
    /// <summary>
    /// Static class for globalization helper.
    /// </summary>
    public static class FennorixGlobalizationHelper
    {
        /// <summary>
        /// Translates the metadata data type to a friendly type name.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        public static string GetDataTypeFriendlyName(Type dataType)
        {
            switch (dataType)
            {
                // Only Document is resolved locally; any other type, or a null argument, falls
                // through to the shared helper.
                case var _ when dataType == (typeof(Document)):
                    return Resources.Document;
                default:
                    return GlobalizationHelper.GetDataTypeFriendlyName(dataType);
            }
        }

        /// <summary>
        /// Gets the type of the integration data from type.
        /// </summary>
        /// <param name="type">The type.</param>
        public static IntegrationDataType GetIntegrationDataTypeFromType(Type type)
        {
            switch (type)
            {
                // Each case is an exact type comparison, so bool? or a derived type does not
                // match; int, for example, falls through to FullText.
                case var _ when type == typeof(string):
                    return IntegrationDataType.String;
                case var _ when type == typeof(decimal):
                    return IntegrationDataType.Decimal;
                case var _ when type == typeof(bool):
                    return IntegrationDataType.Boolean;
                case var _ when type == typeof(DateTime):
                    return IntegrationDataType.DateTime;
                case var _ when type == typeof(TimeSpan):
                    return IntegrationDataType.Time;
                case var _ when type == typeof(Guid):
                    return IntegrationDataType.Guid;
                case var _ when type == typeof(Document):
                    return IntegrationDataType.Document;
                default:
                    return IntegrationDataType.FullText;
            }
        }

        /// <summary>
        /// Translates the metadata friendly type name to data type.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        public static Type GetDataTypeFromFriendlyName(string dataType)
        {
            switch (dataType)
            {
                // The string comparison is ordinal and case-sensitive, so the name must match the
                // resource text exactly; a differently cased name returns null.
                case var _ when dataType == Resources.String:
                    return typeof(string);
                case var _ when dataType == (Resources.Decimal):
                    return typeof(decimal);
                case var _ when dataType == (Resources.Boolean):
                    return typeof(bool);
                case var _ when dataType == (Resources.DateTime):
                    return typeof(DateTime);
                case var _ when dataType == (Resources.Time):
                    return typeof(TimeSpan);
                case var _ when dataType == (Resources.Guid):
                    return typeof(Guid);
                case var _ when dataType == (Resources.Document):
                    return typeof(Document);
                // Unrecognized names return null instead of throwing, so callers need a null check
                // before using the result.
                default:
                    return null;
            }
        }
    }
}
