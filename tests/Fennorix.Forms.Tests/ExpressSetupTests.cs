using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Qframework.Common.Forms.WizardUtilities;
using Xunit;

namespace Fennorix.Forms.Tests
{
    public class ExpressSetupTests
    {
        /// <summary>
        /// Reads private fields by name; renaming one in SetupForm breaks these tests.
        /// </summary>
        private static T Field<T>(SetupForm form, string name)
        {
            return (T)typeof(SetupForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void WizardSetsUpTheSiteOnTheHostsIntegratedPoolWithWindowsAuthentication()
        {
            // A unique site name keeps IisHost.xml entries from earlier runs from matching.
            string siteName = "Site" + Guid.NewGuid().ToString("N");
            using (var form = new SetupForm())
            {
                form.Show();
                Wizard wizard = Field<Wizard>(form, "wizard");
                wizard.SelectedPage = Field<WizardPage>(form, "licensePage");
                // Next stays disabled until the license is accepted.
                Assert.False(wizard.NextEnabled);
                Field<CheckBox>(form, "acceptCheckBox").Checked = true;
                Assert.True(wizard.NextEnabled);
                wizard.SelectedPage = Field<WizardPage>(form, "settingsPage");
                Field<TextBox>(form, "settingsTextBox").Text = siteName;
                // Reaching finishPage depends on UI events, so messages are pumped for up to 30
                // seconds.
                wizard.SelectedPage = Field<WizardPage>(form, "progressPage");
                var clock = Stopwatch.StartNew();
                while (wizard.SelectedPage != Field<WizardPage>(form, "finishPage") && clock.Elapsed < TimeSpan.FromSeconds(30))
                    Application.DoEvents();
                Assert.Same(Field<WizardPage>(form, "finishPage"), wizard.SelectedPage);
            }

            // IisHost.xml in the test output holds what setup wrote. The site's two sections for
            // its location must read enabled false, then true, in document order.
            XElement host = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IisHost.xml")).Root;
            XElement site = host.Elements("entry").Single(e => (string)e.Attribute("path") == "#k/" + siteName);
            Assert.Equal("DefaultAppPool", (string)site.Attribute("pool"));
            Assert.Equal(new[] { "false", "true" }, host.Elements("section").Where(e => (string)e.Attribute("location") == "Default Web Site/" + siteName)
                .Select(e => (string)e.Attribute("enabled")));
        }
    }
}
