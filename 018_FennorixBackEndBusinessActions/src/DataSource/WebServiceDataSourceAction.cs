using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.DataSource
{
    /// <summary>
    /// The design of a SOAP web service data source: the methods its WSDL (1.1, document/literal)
    /// describes with their parameters, the columns of a method's result, the service's address, and
    /// a method called as SOAP 1.1 with the designer's values, its result given as rows.
    /// </summary>
    public class WebServiceDataSourceAction : BaseActionWithSession
    {
        /// <summary>
        /// The WSDL 1.1, XML Schema, SOAP 1.1 binding and SOAP 1.1 envelope namespaces.
        /// </summary>
        private static readonly XNamespace Wsdl = "http://schemas.xmlsoap.org/wsdl/";
        private static readonly XNamespace Schema = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace SoapBinding = "http://schemas.xmlsoap.org/wsdl/soap/";
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";

        public WebServiceDataSourceAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// One row for each method of the service: its name and its parameters' names.
        /// </summary>
        public List<Dictionary<string, object>> LoadWebServiceMethods(string url, bool useNetworkCredentials, string userName, string password)
        {
            var wsdl = ReadWsdl(url, useNetworkCredentials, userName, password);
            // Parameters is the input fields' names joined by ", ", and is empty for a method
            // without input.
            return Operations(wsdl).Select(operation => new Dictionary<string, object>
            {
                { "Method", (string)operation.Attribute("name") },
                { "Parameters", string.Join(", ", Fields(wsdl, MessageElement(wsdl, operation, "input")).Select(f => f.Item1)) }
            }).ToList();
        }

        /// <summary>
        /// The address the service's SOAP port is called at.
        /// </summary>
        public string SetWebServiceUrl(string url, bool useNetworkCredentials, string userName, string password)
        {
            // Every call reads the WSDL again.
            return Address(ReadWsdl(url, useNetworkCredentials, userName, password));
        }

        /// <summary>
        /// The columns of the method's result: the fields of its items (an array's), of its object, or the result itself.
        /// </summary>
        public List<string> WebServiceColumnMapping(string url, bool useNetworkCredentials, string userName, string password, string method)
        {
            var wsdl = ReadWsdl(url, useNetworkCredentials, userName, password);
            // The output element's first field is the result itself, e.g. GetOrdersResult inside
            // GetOrdersResponse. A method without output gives no columns.
            var result = Fields(wsdl, MessageElement(wsdl, Operation(wsdl, method), "output")).FirstOrDefault();
            if (result == null)
                return new List<string>();
            var fields = Fields(wsdl, result.Item2);
            // A lone field with maxOccurs "unbounded" is an array, so its item's fields become the
            // columns; only that literal value counts. For example, ArrayOfOrder holding Order
            // gives Order's fields.
            if (fields.Count == 1 && fields[0].Item2.Attribute("maxOccurs")?.Value == "unbounded")
                fields = Fields(wsdl, fields[0].Item2);
            // A result with no fields is a simple value, and its own name is the one column.
            return fields.Count == 0 ? new List<string> { result.Item1 } : fields.ConvertAll(f => f.Item1);
        }

        /// <summary>
        /// The method called with the values in its parameters' order: one row for each item of
        /// its result (one for an object or a single value), each with the values of the mapped
        /// columns, or, with no mapping, every value under its field's name.
        /// </summary>
        public List<Dictionary<string, object>> TestWebServiceQuery(string url, bool useNetworkCredentials, string userName, string password, string method, object[] parametersValues,
            IDictionary<string, string> columnMappings)
        {
            var wsdl = ReadWsdl(url, useNetworkCredentials, userName, password);
            var operation = Operation(wsdl, method);
            var input = MessageElement(wsdl, operation, "input");
            // The call and its fields are named in the WSDL's targetNamespace.
            XNamespace target = (string)wsdl.Root.Attribute("targetNamespace");
            var values = parametersValues ?? new object[0];
            // Values pair with fields by position: missing values give empty elements, and extra
            // ones are dropped. A JValue is unwrapped and formatted with the invariant culture, so
            // 1.5 is sent as "1.5" whatever the server's culture.
            var call = new XElement(target + method, Fields(wsdl, input).Select((field, i) =>
                new XElement(target + field.Item1, i < values.Length ? Convert.ToString((values[i] as JValue)?.Value ?? values[i], CultureInfo.InvariantCulture) : null)));
            // This is the soapAction of the binding operation with this name. SOAP 1.1 wants the
            // header's value in quotes.
            var soapAction = (string)wsdl.Root.Elements(Wsdl + "binding").Elements(Wsdl + "operation").Where(o => (string)o.Attribute("name") == method)
                .Elements(SoapBinding + "operation").Attributes("soapAction").FirstOrDefault();

            var request = NewRequest(Address(wsdl), useNetworkCredentials, userName, password);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers["SOAPAction"] = "\"" + soapAction + "\"";
            // The envelope is encoded in UTF-8 to match the charset of the content type.
            var body = Encoding.UTF8.GetBytes(new XDocument(new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Envelope), new XElement(Envelope + "Body", call))).ToString());
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);

            var answer = Read(request);
            // The Body's first element is the response wrapper, and its first child is the result.
            // An empty wrapper gives no rows.
            var result = answer.Root.Element(Envelope + "Body").Elements().First().Elements().FirstOrDefault();
            if (result == null)
                return new List<Dictionary<string, object>>();
            // If every child of the result has children, each child is a row; otherwise the result
            // is one row. For example, two Order children give two rows, while Id and Name leaves
            // give one.
            IEnumerable<XElement> items = result.Elements().Any() && result.Elements().All(e => e.HasElements) ? result.Elements() : new[] { result };
            return items.Select(item =>
            {
                // Leaves at any depth are flattened under their local names, and the first of
                // equal names is kept. A leaf item is a row under its own name.
                var row = item.HasElements
                    ? item.Descendants().Where(e => !e.HasElements).GroupBy(e => e.Name.LocalName).ToDictionary(g => g.Key, g => (object)g.First().Value)
                    : new Dictionary<string, object> { { item.Name.LocalName, item.Value } };
                // A mapping's key is the column and its value the field. An unknown field gives
                // null.
                return columnMappings != null && columnMappings.Count > 0
                    ? columnMappings.ToDictionary(m => m.Key, m => row.ContainsKey(m.Value) ? row[m.Value] : null)
                    : row;
            }).ToList();
        }

        private static XDocument ReadWsdl(string url, bool useNetworkCredentials, string userName, string password)
        {
            // A url containing "wsdl" in any case is used as is; otherwise "?WSDL" is appended,
            // e.g. s.asmx becomes s.asmx?WSDL.
            var wsdlUrl = url.IndexOf("wsdl", StringComparison.OrdinalIgnoreCase) >= 0 ? url : url + "?WSDL";
            var wsdl = Read(NewRequest(wsdlUrl, useNetworkCredentials, userName, password));
            // Anything but a WSDL 1.1 definitions root is refused.
            if (wsdl.Root.Name != Wsdl + "definitions")
                throw new FunctionalException("No WSDL at " + wsdlUrl);
            return wsdl;
        }

        private static HttpWebRequest NewRequest(string url, bool useNetworkCredentials, string userName, string password)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            // Default credentials are those of the process. Without a user name, no credentials
            // are set.
            request.Credentials = useNetworkCredentials ? CredentialCache.DefaultCredentials : string.IsNullOrEmpty(userName) ? null : new NetworkCredential(userName, password);
            request.PreAuthenticate = true;
            return request;
        }

        /// <summary>
        /// The XML the server answers; a SOAP fault's message as a functional error.
        /// </summary>
        private static XDocument Read(HttpWebRequest request)
        {
            try
            {
                // Only WebExceptions that carry a response become functional errors. A connect
                // failure or timeout propagates unchanged.
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    return XDocument.Parse(reader.ReadToEnd());
            }
            catch (WebException fault) when (fault.Response != null)
            {
                string text;
                using (var reader = new StreamReader(fault.Response.GetResponseStream()))
                    text = reader.ReadToEnd();
                string message;
                try
                {
                    // The SOAP 1.1 faultstring is unqualified, so no namespace is given. A body
                    // that is not XML falls back to the exception's message.
                    message = XDocument.Parse(text).Descendants("faultstring").Select(e => e.Value).FirstOrDefault();
                }
                catch (System.Xml.XmlException)
                {
                    message = null;
                }
                throw new FunctionalException(message ?? fault.Message, fault);
            }
        }

        /// <summary>
        /// The operations of the port type the SOAP binding serves.
        /// </summary>
        private static IEnumerable<XElement> Operations(XDocument wsdl)
        {
            // The first binding with a SOAP binding child names the port type; without one, the
            // first port type is used. Names are compared without prefixes.
            var binding = wsdl.Root.Elements(Wsdl + "binding").FirstOrDefault(b => b.Element(SoapBinding + "binding") != null);
            var portType = binding == null ? null : LocalName((string)binding.Attribute("type"));
            return wsdl.Root.Elements(Wsdl + "portType").Where(p => portType == null || (string)p.Attribute("name") == portType).Take(1).Elements(Wsdl + "operation");
        }

        private static XElement Operation(XDocument wsdl, string method)
        {
            return Operations(wsdl).FirstOrDefault(o => (string)o.Attribute("name") == method) ?? throw new ObjectNotFoundException("WebMethod " + method);
        }

        private static string Address(XDocument wsdl)
        {
            // With no SOAP binding, port or address, First throws.
            var binding = wsdl.Root.Elements(Wsdl + "binding").First(b => b.Element(SoapBinding + "binding") != null);
            return (string)wsdl.Root.Elements(Wsdl + "service").Elements(Wsdl + "port")
                .Where(p => LocalName((string)p.Attribute("binding")) == (string)binding.Attribute("name")).Elements(SoapBinding + "address").Attributes("location").First();
        }

        /// <summary>
        /// The schema element of the operation's input or output message (its single part's element).
        /// </summary>
        private static XElement MessageElement(XDocument wsdl, XElement operation, string direction)
        {
            // Only the message's first part is read. A missing input or output element yields
            // null, and Fields then gives no fields.
            var message = LocalName((string)operation.Element(Wsdl + direction)?.Attribute("message"));
            var part = wsdl.Root.Elements(Wsdl + "message").Where(m => (string)m.Attribute("name") == message).Elements(Wsdl + "part").FirstOrDefault();
            var element = LocalName((string)part?.Attribute("element"));
            // The element is looked up by local name in every schema of types, and the first match
            // wins.
            return wsdl.Root.Elements(Wsdl + "types").Elements(Schema + "schema").Elements(Schema + "element").FirstOrDefault(e => (string)e.Attribute("name") == element);
        }

        /// <summary>
        /// The fields (name and declaration) of an element's or a complex type's sequence, its type
        /// given inline or by name.
        /// </summary>
        private static List<Tuple<string, XElement>> Fields(XDocument wsdl, XElement declaration)
        {
            // A null declaration gives no fields.
            if (declaration == null)
                return new List<Tuple<string, XElement>>();
            // The type is inline, named by the type attribute, or the declaration itself when it
            // is a complexType.
            var type = declaration.Element(Schema + "complexType");
            if (type == null && declaration.Attribute("type") != null)
            {
                var name = LocalName((string)declaration.Attribute("type"));
                type = wsdl.Root.Elements(Wsdl + "types").Elements(Schema + "schema").Elements(Schema + "complexType").FirstOrDefault(t => (string)t.Attribute("name") == name);
            }
            if (type == null && declaration.Name == Schema + "complexType")
                type = declaration;
            // Descendants reaches nested types too, so inner fields are listed along with the
            // outer ones. Elements given by ref have no name and are skipped.
            return type == null ? new List<Tuple<string, XElement>>()
                : type.Descendants(Schema + "element").Where(e => e.Attribute("name") != null).Select(e => Tuple.Create((string)e.Attribute("name"), e)).ToList();
        }

        private static string LocalName(string qualifiedName)
        {
            // Without a colon, IndexOf gives -1 and the whole name is kept: "tns:Order" gives
            // "Order", and "Order" stays "Order".
            return qualifiedName?.Substring(qualifiedName.IndexOf(':') + 1);
        }
    }
}
