/*
 * Provides one shared MailIcon per kind of mail, holding the icon URL for that kind. Each URL
 * comes from an application setting when that setting exists, and otherwise from a default fetched
 * through d.kj. All the values are fixed once, when the class is first used, so later changes to
 * the configuration do not reach these fields. A MailIcon value can hold a {0} placeholder, which
 * WithTheme fills with a theme name.
 */
using System.Configuration;
using Fennorix.Common.Constants;
using d = Fennorix.Common.Infuscation.dStrings;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    public partial class MailIcons
    {
        /// <summary>
        /// These defaults must stay above the public icons. Static initializers run in textual
        /// order, so if the defaults were moved below, they would still be null when the icons read
        /// them.
        /// </summary>
        private static readonly string IconAlertUrl = d.kj(2021701276);
        private static readonly string IconReminderUrl = d.kj(2021701162);
        private static readonly string IconTaskTimeoutUrl = d.kj(2021701191);
        private static readonly string IconTaskDelegationUrl = d.kj(2021701023);
        private static readonly string IconTaskUrl = d.kj(2021700914);
        private static readonly string IconNotificationUrl = d.kj(2021700942);
        private static readonly string IconUserWelcomeUrl = d.kj(2021700834);
        private static readonly string IconLogoFennorixUrl = d.kj(2021700670);
        private static readonly string IconErrorUrl = d.kj(2021700730);
        private static readonly string IconTwoFactorAuthenticationUrl = d.kj(2021706632);

        /// <summary>
        /// AppSettings returns null for a missing key, and the ?? operator then uses the default. A
        /// setting that is present but empty is not null, so it is kept unchanged.
        /// </summary>
        public static readonly MailIcon Alert = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706713)] ?? IconAlertUrl);
        public static readonly MailIcon Reminder = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706549)] ?? IconReminderUrl);
        public static readonly MailIcon TaskTimeout = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706508)] ?? IconTaskTimeoutUrl);
        public static readonly MailIcon TaskDelegation = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706594)] ?? IconTaskDelegationUrl);
        public static readonly MailIcon Task = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706567)] ?? IconTaskUrl);
        public static readonly MailIcon Notification = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706578)] ?? IconNotificationUrl);
        public static readonly MailIcon UserWelcome = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706409)] ?? IconUserWelcomeUrl);
        public static readonly MailIcon LogoFennorix = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706371)] ?? IconLogoFennorixUrl);
        public static readonly MailIcon Error = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706387)] ?? IconErrorUrl);
        public static readonly MailIcon TwoFactorAuthentication = new MailIcon(ConfigurationManager.AppSettings[d.kj(2021706479)] ?? IconTwoFactorAuthenticationUrl);

        public partial class MailIcon
        {
            private string _iconValue;

            public string Value { get => _iconValue; private set => _iconValue = value; }

            /// <summary>
            /// Replaces {0} in Value with theme. For example, icons/{0}/alert.png with theme dark
            /// gives icons/dark/alert.png. A Value without placeholders comes back unchanged, and
            /// one that uses a higher index such as {1} throws FormatException.
            /// </summary>
            public string WithTheme(string theme)
            {
                return string.Format(Value, theme);
            }
        }
    }
}
