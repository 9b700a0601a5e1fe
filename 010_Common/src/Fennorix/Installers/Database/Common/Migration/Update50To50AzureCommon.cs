/*
 * Migrates stored date and date-time values held as small XML lists. The read methods pull the
 * text of each V or DefaultValue element from a data reader column or a string. The update methods
 * take those lists back, rewrite each value into MM/dd/yyyy form, and rebuild the XML. Values are
 * converted to UTC, except plain dates. Element count and order are kept, so an empty value stays
 * an empty element.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Qframework.Common;

namespace Fennorix.Installers.Database.Common.Migration {
    public static class Update50To50AzureCommon {
        /// <summary>
        /// Wraps each rewritten instance in a V element inside Vs; an empty or null instance leaves
        /// an empty V so positions stay aligned.
        /// </summary>
        public static string UpdateDateTimeInstances(List<string> instances, ControlType controlType, CultureInfo cultureInfo) {
            var xmlDoc = new StringBuilder("<Vs>");
            foreach (var instance in instances) {
                xmlDoc.Append("<V>");
                if (!string.IsNullOrEmpty(instance)) {
                    xmlDoc.Append(GetUpdatedDateTime(instance, controlType, cultureInfo));
                }
                xmlDoc.Append("</V>");
            }
            xmlDoc.Append("</Vs>");
            return xmlDoc.ToString();
        }
        public static string UpdateDateTimeDefaults(List<string> defaultValues, CultureInfo cultureInfo) {
            var xmlDoc = new StringBuilder("<DefaultValues>");
            foreach (var dfValue in defaultValues) {
                xmlDoc.Append("<DefaultValue>");
                if (!string.IsNullOrEmpty(dfValue)) {
                    // The default is parsed as local time and shifted to UTC, e.g. 01/15/2020
                    // 08:00:00 on a machine at UTC+2 becomes 01/15/2020 06:00:00.
                    var date = DateTime.ParseExact(dfValue, "MM/dd/yyyy HH:mm:ss", cultureInfo);
                    xmlDoc.Append(date.ToUniversalTime().ToString("MM/dd/yyyy HH:mm:ss"));
                }
                xmlDoc.Append("</DefaultValue>");
            }
            xmlDoc.Append("</DefaultValues>");
            return xmlDoc.ToString();
        }
        public static List<string> ReadInstanceValues(System.Data.IDataReader reader) {
            return ReadStringInstanceValues(Convert.ToString(reader["Value"]));
        }
        public static List<string> ReadStringInstanceValues(string xmlValue) {
            var values = new List<string>();
            using (var xmlReader = XmlReader.Create(new StringReader(xmlValue), XmlHelper.GetReaderSettings())) {
                xmlReader.MoveToContent();
                // Each V element yields one entry with its text, empty elements included, matching
                // the layout written by UpdateDateTimeInstances.
                while (xmlReader.Read()) {
                    if (xmlReader.Name == "V") {
                        values.Add(xmlReader.ReadString());
                    }
                }
            }
            return values;
        }
        public static List<string> ReadDefaultValues(System.Data.IDataReader reader) {
            var values = new List<string>();
            using (var xmlReader = XmlReader.Create(new StringReader(Convert.ToString(reader["DefaultValue"])), XmlHelper.GetReaderSettings())) {
                xmlReader.MoveToContent();
                while (xmlReader.Read()) {
                    if (xmlReader.Name == "DefaultValue") {
                        values.Add(xmlReader.ReadString());
                    }
                }
            }
            return values;
        }
        private static string GetUpdatedDateTime(string oldDate, ControlType controlType, CultureInfo cultureInfo) {
            // Normalises ISO-style text, so 2010-05-03Z becomes 2010/05/03 with a trailing space,
            // which matches the date-only pattern below.
            oldDate = oldDate.Replace("Z", " ");
            oldDate = oldDate.Replace("-", "/");
            if (controlType == ControlType.Date) {
                // Year-one dates fall below the SQL datetime range and are replaced by its
                // minimum, 1753-01-01.
                if (oldDate.StartsWith("0001/01/01")) {
                    DateTime minDate = SqlDateTime.MinValue.Value;
                    return minDate.ToString("MM/dd/yyyy");
                } else {
                    // A colon marks a time part; plain dates keep only the calendar day, with no
                    // UTC shift.
                    if (oldDate.Contains(":")) {
                        var universalDate = DateTime.ParseExact(oldDate, "yyyy/MM/dd HH:mm:ss", cultureInfo);
                        return universalDate.Date.ToString("MM/dd/yyyy");
                    } else {
                        var universalDate = DateTime.ParseExact(oldDate, "yyyy/MM/dd ", cultureInfo);
                        return universalDate.Date.ToString("MM/dd/yyyy");
                    }
                }
            } else {
                if (oldDate.StartsWith("0001/01/01")) {
                    DateTime minDate = SqlDateTime.MinValue.Value;
                    return minDate.ToString("MM/dd/yyyy HH:mm:ss");
                } else {
                    if (oldDate.Contains(":")) {
                        // Non-date controls shift the parsed value from local time to UTC before
                        // formatting.
                        var universalDate = DateTime.ParseExact(oldDate, "yyyy/MM/dd HH:mm:ss", cultureInfo).ToUniversalTime();
                        return universalDate.ToString("MM/dd/yyyy HH:mm:ss");
                    } else {
                        var universalDate = DateTime.ParseExact(oldDate, "yyyy/MM/dd ", cultureInfo).ToUniversalTime();
                        return universalDate.ToString("MM/dd/yyyy HH:mm:ss");
                    }
                }
            }
        }
    }
}
