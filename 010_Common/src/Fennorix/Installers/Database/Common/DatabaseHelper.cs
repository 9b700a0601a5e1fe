/*
 * Reads installer inputs from files and shapes them for database setup. A system configuration
 * file is flattened into name/value parameter pairs. An XML file is scanned for three property
 * sections (user, group and node), and each entry becomes a security member property object;
 * ItemList entries also carry their child items. The type attribute of each property is mapped to
 * a data type by CLR full name or by enum name. CleanString stands apart, escaping single quotes
 * so text can be embedded in quoted literals.
 */
using Fennorix.Installers.Database.Common;
using Qframework.Common;
using Qframework.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Fennorix.Installers.Database.Common {
    public static class DatabaseHelper {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted literal, e.g.
        /// it's becomes it''s; null or empty input gives an empty string.
        /// </summary>
        public static string CleanString(string value) {
            if (string.IsNullOrEmpty(value))
            { return string.Empty; }
            return value.Replace("'", "''");
        }
        public static List<DatabaseSystemParameter> GetSystemParameterFromFile(string fileName) {
            var parameters = new SystemConfigurationFileAccessor(fileName).GetAllSystemParametersDictionary();
            // Only the dictionary values are used; keys are dropped and order follows the
            // dictionary's enumeration.
            return parameters.Select(x => new DatabaseSystemParameter {
                Name = x.Value.Name,
                Value = x.Value.ParameterValue
            }).ToList();
        }
        public static List<DatabaseSecurityMemberProperty> GetSecurityMemberExtendedPropertiesFromFile(string fileName) {
            var doc = new XmlDocument();
            doc.Load(fileName);
            var securityMemberProperties = new List<DatabaseSecurityMemberProperty>();
            // Sections are appended in the order user, group, node; a section missing from the
            // file adds nothing.
            securityMemberProperties.AddRange(GetSecurityMemberPropertiesFromFile(doc, "UserProperties", SecurityMemberType.User));
            securityMemberProperties.AddRange(GetSecurityMemberPropertiesFromFile(doc, "GroupProperties", SecurityMemberType.Group));
            securityMemberProperties.AddRange(GetSecurityMemberPropertiesFromFile(doc, "NodeProperties", SecurityMemberType.OrgStructureNode));
            return securityMemberProperties;
        }
        private static List<DatabaseSecurityMemberProperty> GetSecurityMemberPropertiesFromFile(XmlDocument doc, string securityMemberName, SecurityMemberType securityMemberType) {
            var securityMemberProperties = new List<DatabaseSecurityMemberProperty>();
            var propertiesNodeList = doc.GetElementsByTagName(securityMemberName);
            if (propertiesNodeList.Count > 0) {
                // Only the first element with the section name is read, and every child element
                // must carry type, key and text attributes.
                foreach (XmlNode node in propertiesNodeList[0].ChildNodes) {
                    var type = node.Attributes["type"].Value;
                    DatabaseSecurityMemberProperty property;
                    if (type == "ItemList") {
                        property = new DatabaseListSecurityMemberProperty();
                        var itemList = new List<Item>();
                        foreach (XmlNode itemNode in node.ChildNodes) {
                            itemList.Add(new Item {
                                Key = itemNode.Attributes["key"].Value,
                                Text = itemNode.Attributes["text"].Value
                            });
                        }
                        ((DatabaseListSecurityMemberProperty)property).Items = itemList.ToArray();
                    } else {
                        property = new DatabaseSecurityMemberProperty();
                    }
                    property.Key = node.Attributes["key"].Value;
                    property.Text = node.Attributes["text"].Value;
                    // Stores the member type as the enum's integer value written as text.
                    property.Type = ((int)securityMemberType).ToString();
                    property.DataType = TransformFullNameToDataType(type);
                    securityMemberProperties.Add(property);
                }
            }
            return securityMemberProperties;
        }
        private static ExtendedPropertyDataType TransformFullNameToDataType(string dataType) {
            // Maps CLR full names such as System.Boolean or System.DateTime to their data types.
            if (dataType == typeof(bool).FullName)
            { return ExtendedPropertyDataType.Bool; }
            if (dataType == typeof(string).FullName)
            { return ExtendedPropertyDataType.Text; }
            if (dataType == typeof(DateTime).FullName)
            { return ExtendedPropertyDataType.Date; }
            if (dataType == typeof(int).FullName)
            { return ExtendedPropertyDataType.Int; }
            // Names other than these four CLR types must match an enum member name, ignoring case,
            // or Enum.Parse throws.
            return (ExtendedPropertyDataType)Enum.Parse(typeof(ExtendedPropertyDataType), dataType, true);
        }
    }
}
