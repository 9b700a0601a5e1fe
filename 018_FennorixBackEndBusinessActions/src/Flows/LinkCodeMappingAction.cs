/*
 * Business action that looks up the stored original link for a short code. It also offers tenant
 * link shortening by passing the call straight to LinkShortener.
 */
using System;
using Fennorix.DataLayer;
using Fennorix.Steps.RunTime.Helpers;
using Qframework.BackEnd.BusinessActions;
using d = Fennorix.Common.Infuscation.dStrings;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    public class LinkCodeMappingAction : BaseAction
    {
        public static string BuildShortenedLinkOrUseDefault(string link, Guid tenantId)
        {
            return LinkShortener.BuildShortenedLinkOrUseDefault(link, tenantId);
        }

        public string GetOriginalLink(string code)
        {
            // Codes of the wrong length are rejected with ArgumentException before any data
            // adapter lookup is made.
            if (code.Length != LinkShortener.CODE_LENGTH)
                throw new ArgumentException(d.kj(2021700219));

            return DataAdapterFactory.Instance.GetLinkCodeMappingDataAdapter().GetOriginalLink(code);
        }
    }
}
