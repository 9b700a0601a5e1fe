using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms
{
    public class ListDataSourceXmlHandler
    {
        /// <summary>
        /// Generates default single empty item
        /// </summary>
        /// <returns>Default single empty item</returns>
        public static string GenerateDefaultItemsInList()
        {
            // Gives exactly one record whose key and value are both empty, so a new list shows a
            // blank row.
            return BuildListDataSourceXml(new List<DomainItemsDto>
            {
                new DomainItemsDto { Key = string.Empty, Value = string.Empty }
            });
        }

        /// <summary>
        /// Builds XML string from list of items
        /// </summary>
        /// <param name="items">List of items to convert to XML</param>
        /// <returns>XML string representation</returns>
        public static string BuildListDataSourceXml(List<DomainItemsDto> items)
        {
            // Element order matters: empty Crumbs and Plugin come first, then RecordType with one
            // Record per item, each holding Value before Key. A null items list throws here.
            return new XElement("Configuration",
                new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                new XElement("Crumbs"),
                new XElement("Plugin"),
                new XElement("RecordType",
                    items.ConvertAll(e =>
                        new XElement("Record",
                            new XElement("Value", e.Value),
                            new XElement("Key", e.Key)
                        )
                    )
                )
            ).ToString();
        }

        /// <summary>
        /// Parses XML and converts to List of items
        /// </summary>
        /// <param name="xmlString">XML string to parse</param>
        /// <returns>List of parsed items or new empty List on error</returns>
        public static List<DomainItemsDto> ParseListDataSourceConfig(string xmlString)
        {
            List<DomainItemsDto> result;

            // Null, empty and whitespace input all give an empty list without attempting a parse.
            if (string.IsNullOrWhiteSpace(xmlString))
            {
                return new List<DomainItemsDto>();
            }

            try
            {
                var doc = XElement.Parse(xmlString);
                // Descendants finds Record elements at any depth, so the parse does not depend on
                // RecordType sitting directly under the root.
                var converted = doc.Descendants("Record");

                // A Record that lacks Key or Value yields null for that field, not an empty
                // string.
                result = converted.Select(e => new DomainItemsDto
                {
                    Value = e.Element("Value")?.Value,
                    Key = e.Element("Key")?.Value
                }).ToList();
            }
            catch
            {
                // Assume the configuration in an old one and there's no need to convert it
                result = new List<DomainItemsDto>();
            }

            // Any parse failure falls back to an empty list, so malformed input is never reported
            // to the caller.
            return result;
        }
    }
}
