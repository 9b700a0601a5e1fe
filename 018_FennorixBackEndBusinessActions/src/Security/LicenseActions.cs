using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Licenses;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Qframework.Common.Security.Licenses;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The licences of the session's tenant, read from its licence store, and the figures counted
    /// against them. A licence enters the store only once verified.
    /// </summary>
    public class LicenseActions : BaseActionWithSession
    {
        public LicenseActions(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        private LicenseDataAdapter Licenses => DataAdapterFactory.Instance.GetLicenseDataAdapter(TenantId);

        /// <summary>
        /// The number of the tenant's enabled users, which the user licences count.
        /// </summary>
        public int GetEnabledUserCount(VoidRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetEnabledUserCount(context);
            }
        }

        /// <summary>
        /// The user licences of a product (every product for an empty id) left for users to enable:
        /// the users of the active licences less the enabled users.
        /// </summary>
        public int GetAvailableLicenses(Guid productId)
        {
            int users = GetActiveLicenses(productId).Sum(license => license.UsersCount);
            return Math.Max(0, users - GetEnabledUserCount(null));
        }

        /// <summary>
        /// The tenant's active licences of a product that expire within a month, by id.
        /// </summary>
        public Dictionary<string, DateTime> GetLicensesAboutToExpireByProductId(Guid productId)
        {
            return GetActiveLicenses(productId).Where(license => license.DueDate <= DateTime.UtcNow.AddMonths(1))
                .ToDictionary(license => license.Id.ToString(), license => license.DueDate);
        }

        public LicenseListModel GetLicenses()
        {
            using (var context = new DataAccessContext())
            {
                return new LicenseListModel { Licenses = Licenses.GetAll(true, context).Select(ToModel).ToList() };
            }
        }

        /// <summary>
        /// The licence of the id; one the tenant does not hold is refused.
        /// </summary>
        public LicenseModel GetLicense(Guid licenseId)
        {
            using (var context = new DataAccessContext())
            {
                return ToModel(Licenses.GetLicense(licenseId, context) ?? throw new ObjectNotFoundException(licenseId.ToString()));
            }
        }

        /// <summary>
        /// Verifies the licence document and stores it, logged. A document that fails the
        /// verification is refused and nothing is stored.
        /// </summary>
        public Guid AddLicense(string licenseDocument)
        {
            License license = Verify(licenseDocument);
            using (var context = new DataAccessContext())
            {
                LicenseDataAdapter adapter = Licenses;
                adapter.Update(license, context);
                adapter.WriteLogEntry(new BusinessLayer.Configuration.LicenseLogEntry { ActionName = "AddLicense", LicenseId = license.Id, MemberId = UserId, TimeStamp = DateTime.Now }, context);
                context.Commit();
            }
            return license.Id;
        }

        public LicenseLogEntriesModel GetAllLicensesLog()
        {
            using (var context = new DataAccessContext())
            {
                var entries = Licenses.GetAllLogEntries(context);
                return new LicenseLogEntriesModel
                {
                    LogEntries = entries.Select(entry => new LicenseLogEntryModel
                    {
                        TimeStamp = entry.TimeStamp, MemberName = entry.MemberName, LicenseId = entry.LicenseId, IpAddress = entry.IpAddress,
                        MacAddress = entry.MacAddress, ActionName = entry.ActionName, IsValidEntry = true
                    }).ToList(),
                    IsValidLogEntriesCount = Licenses.IsValidAllLicensesLogEntriesCount(entries.Count, context)
                };
            }
        }

        public DateTime? GetLicenseMonthlyStartDate()
        {
            using (var context = new DataAccessContext())
            {
                return Licenses.GetLicenseMonthlyStartDate(context);
            }
        }

        /// <summary>
        /// A licence is a document signed with the maker's licence key, whose public half this
        /// installation does not hold: no document can be verified, so every one is refused.
        /// </summary>
        private static License Verify(string licenseDocument)
        {
            throw new FunctionalException("The licence cannot be verified: the key that signs licences is not in this installation.");
        }

        private List<License> GetActiveLicenses(Guid productId)
        {
            using (var context = new DataAccessContext())
            {
                return Licenses.GetAll(false, context).Where(license => productId == Guid.Empty || license.ProductId == productId).ToList();
            }
        }

        private static LicenseModel ToModel(License license)
        {
            return new LicenseModel
            {
                LicenseType = license.LicenseType, DueDate = license.DueDate, TenantUsersCount = license.UsersCount,
                State = !license.Enabled ? "Disabled" : license.DueDate < DateTime.UtcNow ? "Expired" : "Active"
            };
        }
    }
}
