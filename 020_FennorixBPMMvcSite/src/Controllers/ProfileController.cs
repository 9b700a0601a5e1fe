/*
 * Reads and writes the current user's profile over JSON. GetProfile returns every profile
 * property's name with its current value. SetValue looks up a property by key, parses the
 * JSON-encoded value into that property's declared type, stores it and saves the profile.
 */
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public class ProfileController : BPMController
    {
        [HttpGet]
        [JsonErrorHandler]
        public ActionResult GetProfile()
        {
            // Keys are property names. Add cannot meet a duplicate, since each profile property
            // name is unique.
            var properties = new Dictionary<string, object>();
            foreach (System.Configuration.SettingsProperty property in Profile.Properties)
            {
                properties.Add(property.Name, Profile[property.Name]);
            }

            return ControllersHelper.OkJsonResult(this, properties);

        }

        [HttpPost]
        [JsonErrorHandler]
        public ActionResult SetValue(string key, string value)
        {
            // An unknown key yields null here and is reported as a functional error before any
            // parsing is tried.
            var property = Profile.Properties[key];
            if (property == null)
            {
                throw new FunctionalException(Resources.ProfileEntryNotFound);
            }

            // value must be JSON text for the property's type. For example, a string property
            // needs quoted text such as "\"abc\"". JSON that deserializes to null is rejected just
            // below.
            var newValueObject = JsonConvert.DeserializeObject(value, property.PropertyType);
            if (newValueObject == null)
            {
                throw new FunctionalException(Resources.InvalidValueForProfile);
            }

            Profile.SetPropertyValue(key, newValueObject);
            Profile.Save();

            return ControllersHelper.OkJsonResult(this);
        }
    }
}
