using System;
using System.Globalization;

namespace Qframework.Web.Mvc.SessionManagement {
    /// <summary>
    /// A user's culture: how values are written for that user and how list items are separated.
    /// An unknown or empty culture name is the invariant culture.
    /// </summary>
    public class UserLocalization {
        private readonly CultureInfo culture;

        public UserLocalization(string cultureName) {
            try {
                culture = string.IsNullOrEmpty(cultureName) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(cultureName);
            }
            catch (CultureNotFoundException) {
                culture = CultureInfo.InvariantCulture;
            }
        }

        public string ListSeparator => culture.TextInfo.ListSeparator;

        public string GetString(bool value) {
            return value.ToString(culture);
        }

        public string GetString(decimal value) {
            return value.ToString(culture);
        }

        public string GetString(DateTime value) {
            return value.ToString("g", culture);
        }

        public string GetTimeString(DateTime value) {
            return value.ToString("t", culture);
        }
    }
}
