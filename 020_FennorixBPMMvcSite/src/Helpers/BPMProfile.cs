using System.Configuration;
using System.Web.Profile;

namespace Fennorix.BPM.Mvc.Site.Helpers
{
    /// <summary>
    /// The signed-in user's profile as the profile actions read it: its properties, their values,
    /// and saving a changed value.
    /// </summary>
    public class BPMProfile
    {
        private readonly ProfileBase profile;

        public BPMProfile(ProfileBase profile)
        {
            this.profile = profile;
        }

        public SettingsPropertyCollection Properties => ProfileBase.Properties;

        public object this[string propertyName] => profile[propertyName];

        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            profile.SetPropertyValue(propertyName, propertyValue);
        }

        public void Save()
        {
            profile.Save();
        }
    }
}
