/*
 * Acts as an ASP.NET profile provider backed by `ProviderInfo`, caching each property value in the
 * HTTP session under a key built from the user id and the property name. Reads return session
 * values first and ask the backend, in one call, only for properties not yet cached, deserializing
 * its XML strings into each property's type. Writes serialize values to XML, update the session
 * cache and then send everything to the backend. Callers without a session, or neither
 * authenticated nor guest, read default values; only authenticated users can write.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using Qframework.BusinessLayer.Messages.Provider;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Mvc.Provider
{
    public class BackendProfileProvider : ProfileProvider
    {
        public override string ApplicationName { get; set; }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            var session = SessionManagerHelper.GetCurrentSessionManagerOrNull();

            // `&&` binds tighter than `||`: the check reads "no session, or (not authenticated and
            // not guest)", so guests can still read.
            if (session == null || !session.IsAuthenticated && !session.IsGuest)
            {
                // Returns an entry with default value for every requested property, without
                // touching session or backend.
                return EmptyResult(collection);
            }

            var settingsToReturn = new SettingsPropertyValueCollection();
            var request =  new ProfileRequest();
            foreach (SettingsProperty settingsProperty in collection)
            {
                // A cached null is indistinguishable from an absent entry, so a property whose
                // value is null is requested from the backend again on each read.
                var sessionValue = HttpContext.Current.Session[GetPropertySessionKey(settingsProperty.Name)];
                if (sessionValue == null)
                {
                    // Missing names are gathered so the backend is asked once for all of them.
                    request.Properties.Add(settingsProperty.Name);
                }
                else
                {
                    var settingsValue = new SettingsPropertyValue(settingsProperty);
                    settingsValue.PropertyValue = sessionValue;
                    settingsToReturn.Add(settingsValue);
                }
            }
            // When any value is missing, every property not already cached is built from the
            // response.
            if (request.Properties.Count > 0)
            {
                // Called only when at least one property was not cached.
                var response = ProviderInfo.GetProfileData(request, session);

                foreach (SettingsProperty settingsProperty in collection)
                {
                    // Skips properties already served from the session in the first loop.
                    if (settingsToReturn[settingsProperty.Name] != null)
                    {
                        continue;
                    }
                    var settingsValue = new SettingsPropertyValue(settingsProperty);
                    string value = response.PropertyValues[settingsProperty.Name];
                    // A missing or empty backend value leaves the property at its default.
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The backend stores values as XML strings; this rebuilds an object of the
                        // declared property type.
                        settingsValue.PropertyValue = SerializationUtility.XmlToObject(value, settingsProperty.PropertyType);
                    }
                    // Caches the value, null included; a null entry still counts as missing on the
                    // next read.
                    HttpContext.Current.Session[GetPropertySessionKey(settingsProperty.Name)] = settingsValue.PropertyValue;
                    settingsToReturn.Add(settingsValue);
                }
            }
            return settingsToReturn;
        }
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            var session = SessionManagerHelper.GetCurrentSessionManagerOrNull();
            // Unlike reads, guests cannot save; the call returns without storing anything.
            if (session == null || !session.IsAuthenticated)
            {
                return;
            }
            var request = new ProfileRequestResponse();

            foreach(SettingsPropertyValue property in collection)
            {
                if (property.PropertyValue == null)
                {
                    // A null value is sent as null rather than serialized.
                    request.PropertyValues.Add(property.Name, null);
                }
                else
                {
                    request.PropertyValues.Add(property.Name, SerializationUtility.ObjectToXmlString(property.PropertyValue));
                }
                // The session cache is updated inside the loop, before the backend call, so it
                // already holds the new values if `UpdateProfileData` fails.
                HttpContext.Current.Session[GetPropertySessionKey(property.Name)] = property.PropertyValue;
            }
            ProviderInfo.UpdateProfileData(request, session);
        }
        private string GetPropertySessionKey(string propertyName)
        {
            var session = SessionManagerHelper.GetCurrentSessionManagerOrNull();
            if (session == null || !session.ExistsSession())
            {
                // Without a session, every caller shares keys under `Guid.Empty`.
                return string.Format("Profile/{0}/{1}", Guid.Empty, propertyName);
            }
            // Example: user id U and property "Theme" give "Profile/U/Theme".
            return string.Format("Profile/{0}/{1}", session.SessionInformation.UserId, propertyName);
        }

        private SettingsPropertyValueCollection EmptyResult(SettingsPropertyCollection collection)
        {
          var settingsPropertyValueCollection = new SettingsPropertyValueCollection();
          foreach (SettingsProperty settingsProperty in collection)
          {
            settingsPropertyValueCollection.Add(new SettingsPropertyValue(settingsProperty));
          }

          return settingsPropertyValueCollection;
        }

        public override int DeleteInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate)
        {
            throw new NotImplementedException();
        }

        public override int DeleteProfiles(string[] usernames)
        {
            throw new NotImplementedException();
        }

        public override int DeleteProfiles(ProfileInfoCollection profiles)
        {
            throw new NotImplementedException();
        }

        public override ProfileInfoCollection FindInactiveProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotImplementedException();
        }

        public override ProfileInfoCollection FindProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotImplementedException();
        }

        public override ProfileInfoCollection GetAllInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotImplementedException();
        }

        public override ProfileInfoCollection GetAllProfiles(ProfileAuthenticationOption authenticationOption, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotImplementedException();
        }

        public override int GetNumberOfInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate)
        {
            throw new NotImplementedException();
        }
    }
}
