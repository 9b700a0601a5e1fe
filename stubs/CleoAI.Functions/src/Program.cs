// Stand-in for the Azure Functions the process designer's AI assistant calls (not to be had
// here): `CleoAI.Functions.exe <port> [key]` answers on http://127.0.0.1:<port>/api/ the two
// routes the designer posts to, with no AI behind them.
//   CleoAI/Azure/Retrieve/Summary  a prompt (JSON string) -> the process outline: the prompt's
//                                  sentences or clauses are its steps, taken by one role
//   CleoAI/Azure/Retrieve/BPMN     an outline -> a BPMN 2.0 document: start, one user task per
//                                  step in order, end
// With a key, a request whose x-functions-key differs is refused (401), as a function app does.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CleoAI.Functions
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/api/");
            listener.Start();
            Console.WriteLine("CleoAI functions on http://127.0.0.1:" + args[0] + "/api/; Ctrl+C stops them.");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context, args.Length > 1 ? args[1] : null);
                }
                catch (Exception e)
                {
                    // Any failure, including a malformed body, answers 400 with the message,
                    // whereas a function app answers an unhandled exception with 500.
                    context.Response.StatusCode = 400;
                    Write(context, e.Message, "text/plain");
                }
            }
        }

        private static void Answer(HttpListenerContext context, string key)
        {
            // Only the x-functions-key header is checked here; a function app also takes the key
            // from the code query parameter.
            if (key != null && context.Request.Headers["x-functions-key"] != key)
            {
                context.Response.StatusCode = 401;
                Write(context, "", "text/plain");
                return;
            }

            var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var route = context.Request.Url.AbsolutePath.TrimEnd('/');
            if (route.EndsWith("/CleoAI/Azure/Retrieve/Summary", StringComparison.OrdinalIgnoreCase))
            {
                Write(context, JsonConvert.SerializeObject(Outline(JsonConvert.DeserializeObject<string>(body))), "application/json");
            }
            else if (route.EndsWith("/CleoAI/Azure/Retrieve/BPMN", StringComparison.OrdinalIgnoreCase))
            {
                Write(context, Bpmn(JObject.Parse(body)), "application/xml");
            }
            else
            {
                context.Response.StatusCode = 404;
                Write(context, "", "text/plain");
            }
        }

        private static object Outline(string prompt)
        {
            var clauses = prompt.Split(new[] { '.', ';', ',', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
            if (clauses.Count == 0)
            {
                throw new ArgumentException("The prompt holds no process.");
            }

            var name = string.Join(" ", clauses[0].Split(' ').Take(6));
            return new
            {
                Name = name,
                Description = prompt.Trim(),
                Roles = new[] { new { Name = "Owner", Description = "Takes the steps of " + name } },
                Data = new[] { new { Name = "Request", Description = prompt.Trim() } },
                Steps = clauses.Select(c => new { Name = c, Description = c, Role = "Owner" })
            };
        }

        private static string Bpmn(JObject outline)
        {
            var steps = ((JArray)outline["Steps"]).Select(s => (string)s["Name"]).ToList();
            var xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xml.Append("<definitions xmlns=\"http://www.omg.org/spec/BPMN/20100524/MODEL\" id=\"definitions\" targetNamespace=\"http://bpmn.io/schema/bpmn\">");
            xml.Append("<process id=\"process\" name=\"" + SecurityElement.Escape((string)outline["Name"]) + "\" isExecutable=\"true\">");
            xml.Append("<startEvent id=\"start\" />");
            var previous = "start";
            for (var i = 0; i < steps.Count; i++)
            {
                xml.Append("<userTask id=\"task" + i + "\" name=\"" + SecurityElement.Escape(steps[i]) + "\" />");
                xml.Append("<sequenceFlow id=\"flow" + i + "\" sourceRef=\"" + previous + "\" targetRef=\"task" + i + "\" />");
                previous = "task" + i;
            }
            xml.Append("<endEvent id=\"end\" />");
            xml.Append("<sequenceFlow id=\"flowEnd\" sourceRef=\"" + previous + "\" targetRef=\"end\" />");
            xml.Append("</process></definitions>");
            return xml.ToString();
        }

        private static void Write(HttpListenerContext context, string text, string contentType)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
