/*
 * Turns a long link into a tenant-specific short URL ending in "s/<code>" when the tenant has link
 * shortening enabled, and otherwise returns the link unchanged. The code already stored for the
 * link is reused. A new random code is generated and saved only when the lookup throws
 * ObjectNotFoundException. The base URL is a system-wide public URL. When tenant-based URLs are
 * switched on, which is the default, "{0}" in it is replaced with the tenant's domain.
 */
using System;
using System.Linq;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.LinkCodeMappingDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.Steps.RunTime.Helpers
{
    public static class LinkShortener
    {
        private static readonly Random random = new Random();
        /// <summary>
        /// Codes are 10 characters drawn from 33 symbols (digits 2–9 and letters except I), giving
        /// 33^10, about 1.5×10^15, possible codes.
        /// </summary>
        public static readonly int CODE_LENGTH = 10;

        public static string BuildShortenedLinkOrUseDefault(string link, Guid tenantId)
        {
            // The parameter defaults to false, so a tenant with no setting gets its original link
            // back.
            if (!FennorixSystemConfiguration.Instance.GetSystemParameterBool("LinkShortenerEnabled", tenantId, false))
            {
                return link;
            }

            string code;
            try
            {
                // Reusing the stored code means shortening the same link twice yields the same
                // URL.
                code = BuildShortenedLink(DataAdapterFactory.Instance.GetLinkCodeMappingDataAdapter().GetCode(link), tenantId);
            }
            catch (ObjectNotFoundException)
            {
                code = GenerateShortenedLink(link, tenantId);
            }

            return code;
        }

        /// <summary>
        /// Tries up to five fresh codes, and any attempt that throws InvalidOperationException is
        /// dropped in favor of another random code.
        /// </summary>
        static string GenerateShortenedLink(string link, Guid tenantId)
        {
            ILinkCodeMappingDataAdapter dataAdapter = DataAdapterFactory.Instance.GetLinkCodeMappingDataAdapter();

            for (int i = 1; i <= 5; i++)
            {
                try
                {
                    string possibleCode = GenerateCode(CODE_LENGTH);

                    dataAdapter.Save(possibleCode, link);

                    return BuildShortenedLink(possibleCode, tenantId);
                }
                catch (System.InvalidOperationException)
                {
                }
            }

            // Reached only after all five attempts failed, so the caller gets an exception instead
            // of a link.
            throw new System.InvalidOperationException("Link code could not be generated! Please try again.");
        }

        static string GenerateCode(int length)
        {
            // Each of the length positions independently takes a symbol at index random.Next(33),
            // which falls in 0..32.
            return new string(Enumerable.Range(0, length).Select(index => "23456789ABCDEFGHJKLMNOPQRSTUVWXYZ"[random.Next("23456789ABCDEFGHJKLMNOPQRSTUVWXYZ".Length)]).ToArray());
        }

        static string BuildShortenedLink(string code, Guid tenantId)
        {
            // Read with Guid.Empty, so this base URL is the same for every tenant until "{0}" is
            // filled in.
            string tenantUrl = FennorixSystemConfiguration.Instance.GetSystemParameterUrl("PublicApplicationUrl", Guid.Empty, string.Empty);
            if (FennorixSystemConfiguration.Instance.GetSystemParameterBool("PublicApplicationUrlBasedOnTenant", Guid.Empty, true))
            {
                using (DataAccessContext context = new DataAccessContext())
                {
                    var tenantDomain = DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenantUrlDomainById(tenantId, context);

                    // If the configured URL has no "{0}", Replace leaves it unchanged.
                    tenantUrl = tenantUrl.Replace("{0}", tenantDomain);
                }
            }

            UrlBuilder urlBuilder = new UrlBuilder(tenantUrl);
            urlBuilder.AppendPath("s/" + code);
            return urlBuilder.Build();
        }
    }
}
