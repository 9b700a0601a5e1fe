/*
 * MVC model binders that turn posted request values into DateTime values. DateTimeBinder converts
 * a single value with the invariant culture, then reads the attributes on the bound property to
 * decide whether to mark it as UTC, convert it from the user's time zone preference, or leave it
 * as is. DateTimeListBinder splits comma-separated text and parses each piece into a list.
 */
using Fennorix.Mvc.Configuration;
using Fennorix.GARVAVIK.Mvc.Properties;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc.Attributes;
using System;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

namespace Fennorix.GARVAVIK.Mvc.Binders
{
    /// <summary>
    /// This Class Transforms DateTimes
    /// </summary>
    public class DateTimeBinder : IModelBinder
    {
        /// <summary>
        /// Binder Method that transforms default Client time to fixed time
        /// </summary>
        /// <param name="controllerContext"></param>
        /// <param name="bindingContext"></param>
        /// <returns></returns>
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            // The raw value is recorded in ModelState before conversion, so it is kept there even
            // if the cast below throws.
            bindingContext.ModelState.SetModelValue(bindingContext.ModelName, valueResult);

            var containerType = bindingContext.ModelMetadata.ContainerType;
            var value = (DateTime)valueResult.ConvertTo(typeof(DateTime), CultureInfo.InvariantCulture);
            // ContainerType is null when the value is bound on its own rather than as a property
            // of a model, so there are no attributes to read and the converted value is returned.
            if (containerType != null)
            {
                var propertyName = bindingContext.ModelMetadata.PropertyName;
                var attributesAdded = containerType.GetProperty(propertyName).GetCustomAttributes(true).Cast<Attribute>();
                var utcDate = attributesAdded.Any(x => x is UTCDate);
                var userDate = attributesAdded.Any(x => x is UserPreferenceDate);

                // UTCDate is tested first, so a property carrying both attributes is only
                // relabelled as UTC and is never converted from the user's time zone.
                if (utcDate)
                {
                    // SpecifyKind changes only the Kind and leaves the clock value as it is, so
                    // 10:00 stays 10:00, now marked as Utc.
                    return DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
                else if (userDate)
                {
                    return TimeZoneHelper.ConvertTimeToUTC(value, UserTimeZoneInfo.GetTimeZonePreference());
                }
                else
                {
                    return value;
                }
            }
            else
            {

                return value;
            }

        }
    }

    /// <summary>
    /// This Class Transforms DateTimes
    /// </summary>
    public class DateTimeListBinder : IModelBinder {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext) {
            ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            // For example, "2020-01-01,2020-02-01" gives two entries, and an empty entry such as
            // one from a trailing comma fails to parse below.
            string[] arregloStrings = valueResult.AttemptedValue.Split(',');
            var fechas = new System.Collections.Generic.List<DateTime>();
            foreach(string date in arregloStrings) {
                System.DateTime parsedDate;
                try {
                    parsedDate = System.DateTime.Parse(date, CultureInfo.InvariantCulture);
                } catch (Exception) {
                    // The first entry that cannot be parsed stops the whole list and is reported
                    // with the resource message instead of the parser's exception.
                    throw new FunctionalException(Resources.InvalidFormatDate);
                }
                fechas.Add(parsedDate);
            }
            // Unlike DateTimeBinder, the value reaches ModelState only after every entry has
            // parsed.
            bindingContext.ModelState.SetModelValue(bindingContext.ModelName, valueResult);
            return fechas;
        }
    }
}
