using System;
using System.Linq;
using Qframework.BusinessLayer;
using Qframework.Common;
using Qframework.Common.Configuration;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Tests.Base
{
    public class CommonTests
    {
        [Fact]
        public void UrlBuilderKeepsPathAndQueryAndDropsDefaultPort()
        {
            // The explicit 443 is the https default and is dropped from the built URL. The encoded
            // space in "1%202" comes back as "+", and the bare "b" gains an "=".
            var builder = new UrlBuilder("https://host.example:443/app/?a=1%202&b");
            builder.AppendPath("/flows/42/");
            builder.AddParameter("c", "x y");

            // The slashes at the join and the trailing slash are collapsed, so "/app/" plus
            // "/flows/42/" gives "/app/flows/42".
            Assert.Equal("https://host.example/app/flows/42?a=1+2&b=&c=x+y", builder.Build());
            // A non-default port is kept.
            Assert.Equal("http://h:8080/x", new UrlBuilder("http://h:8080/x").Build());
        }

        [Fact]
        public void SystemParametersAreReadWithTheirDefaults()
        {
            string file = TestSystemConfiguration.EnsureInitialized();
            var accessor = new SystemConfigurationFileAccessor(file);

            // The file's 30 wins over the default of 600.
            Assert.Equal(30, accessor.GetSystemParameter("ProcessNotificationsAcceleratorInterval", 600));
            // The stored "x" is set aside because the entry has useDefaultValue="true", so its
            // defaultValue "True" is what comes back.
            Assert.True(accessor.GetSystemParameter("LinkShortenerEnabled", false));
            Assert.Equal("fallback", accessor.GetSystemParameter("Absent", "fallback"));
            Assert.Throws<TechnicalException>(() => accessor.GetExternalServiceConfigurationNode("Absent"));
            // The installer reads raw values, so the second parameter yields "x" and not its
            // default.
            Assert.Equal(new[] { "30", "x" }, Fennorix.Installers.Database.Common.DatabaseHelper.GetSystemParameterFromFile(file).Select(p => p.Value));
        }

        [Fact]
        public void BooleansParseInvariantlyAndRefuseOtherText()
        {
            Assert.True(GlobalizationHelper.ParseBoolean("TRUE"));
            Assert.False(GlobalizationHelper.ParseBoolean("0"));
            Assert.True(GlobalizationHelper.TryParseBoolean("maybe", true));
            Assert.Throws<FunctionalException>(() => GlobalizationHelper.ParseBoolean("maybe"));
        }

        private class Keyed
        {
            [PrimaryKey] public int B { get; set; }
            [PrimaryKey] public string A { get; set; }
            public string Other { get; set; }
        }

        [Fact]
        public void PrimaryKeySelectorComparesOnlyKeyProperties()
        {
            Func<Keyed, object> key = PrimaryKeyAttribute.GetPrimaryKeySelector<Keyed>();

            Assert.Equal(key(new Keyed { A = "a", B = 1, Other = "x" }), key(new Keyed { A = "a", B = 1, Other = "y" }));
            Assert.NotEqual(key(new Keyed { A = "a", B = 1 }), key(new Keyed { A = "a", B = 2 }));
            Assert.Throws<InvalidOperationException>(() => PrimaryKeyAttribute.GetPrimaryKeySelector<string>());
        }
    }
}
