/*
 * Converts between the DOM XmlDocument and the LINQ to XML XDocument or XElement by feeding a
 * reader over one model into the other's loader; the methods share no state.
 */
using System.Xml;
using System.Xml.Linq;

namespace Fennorix.Bpmn.Utils
{
    public static class DocumentExtensions
    {
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            var xmlDocument = new XmlDocument();
            // The reader from CreateReader is disposed once Load has consumed it.
            using (var xmlReader = xDocument.CreateReader())
            { 
                xmlDocument.Load(xmlReader); 
            }
            return xmlDocument;
        }
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                // Skips leading non-content nodes such as comments and processing instructions and
                // stops at the root element, so those nodes are not carried into the result.
                nodeReader.MoveToContent();
                return XDocument.Load(nodeReader);
            }
        }
        public static XElement ToXElement(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                nodeReader.MoveToContent();
                // Loads the same way as ToXDocument but hands back only the root element.
                return XDocument.Load(nodeReader).Root;
            }
        }
    }
}
