/*
 * Classifies the outcome of a batch status lookup. Each string in StatusResults is tested against
 * a pattern built from the WhatsAppErrorFetchingStatus resource text. GetStatus reduces these
 * tests to Error, PartiallyOk or Ok, and HasError reads that result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fennorix.Integrations.Properties;

namespace Fennorix.Integrations.WhatsApp.Response
{
    public class GetMessageStatusResponse
    {
        public GetMessageStatusResponse() { }

        public GetMessageStatusResponse(IEnumerable<string> results)
        {
            StatusResults = results;
        }

        public IEnumerable<string> StatusResults { get; set; }

        public bool HasError => GetStatus() == GetMessageStatusResponseStatus.Error;

        public GetMessageStatusResponseStatus GetStatus()
        {
            // All is true on an empty sequence, so an empty StatusResults reports Error. A null
            // StatusResults throws.
            if (StatusResults.All(IsFetchError))
            {
                return GetMessageStatusResponseStatus.Error;
            }
            else if (StatusResults.Any(IsFetchError))
            {
                return GetMessageStatusResponseStatus.PartiallyOk;
            }
            else
            {
                return GetMessageStatusResponseStatus.Ok;
            }
        }

        private static bool IsFetchError(string result)
        {
            // Escape turns a placeholder such as {0} into \{0}. The replace swaps each placeholder
            // for .*, so any message formatted from the resource matches. The pattern is rebuilt
            // on every call, and a null result never counts as an error.
            var pattern = "^" + Regex.Replace(Regex.Escape(Resources.WhatsAppErrorFetchingStatus), @"\\\{\d+[^}]*}", ".*") + "$";
            return result != null && Regex.IsMatch(result, pattern, RegexOptions.Singleline);
        }
    }
}
