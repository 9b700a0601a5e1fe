using System;
using System.Web;
using Qframework.Common;
using Xunit;

namespace Qframework.Web.Tests
{
    public class UrlBuilderTests
    {
        /// <summary>
        /// A base address whose query holds a padded base64 value and a repeated name builds a link,
        /// as the link shortener builds one, with the whole value.
        /// </summary>
        [Fact]
        public void ABaseAddressWithAPaddedValueAndARepeatedNameBuildsALink()
        {
            var builder = new UrlBuilder("https://host.example/app?sig=YWI=&v=1&v=2");
            builder.AppendPath("s/ABC");

            Assert.Equal("?sig=YWI=&v=2", HttpUtility.UrlDecode(new Uri(builder.Build()).Query));
        }
    }
}
