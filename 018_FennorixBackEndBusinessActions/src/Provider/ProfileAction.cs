using System;
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Provider.ProfileDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Provider;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Provider
{
    /// <summary>
    /// The profile properties of the session's user.
    /// </summary>
    public class ProfileAction : BaseActionWithSession
    {
        public ProfileAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        private IProfileDataAdapter Profiles => DataAdapterFactory.Instance.GetProfileDataAdapter(TenantId);

        /// <summary>
        /// The values of the asked properties; one that was never stored is left out.
        /// </summary>
        public ProfileRequestResponse GetProfileData(ProfileRequest req)
        {
            var response = new ProfileRequestResponse();
            using (var context = new DataAccessContext())
            {
                foreach (string property in req.Properties)
                {
                    string value = Profiles.Get(UserId, property, context);
                    // Null means never stored, so the property is left out; an empty string is
                    // stored data and is returned.
                    if (value != null)
                        response.PropertyValues[property] = value;
                }
            }
            return response;
        }

        public VoidResponse UpdateProfileData(ProfileRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                // Each property is written on its own; properties not in the request are not
                // passed to the adapter.
                foreach (KeyValuePair<string, string> property in req.PropertyValues)
                    Profiles.Update(UserId, property.Key, property.Value, context);
            }
            return new VoidResponse();
        }
    }
}
