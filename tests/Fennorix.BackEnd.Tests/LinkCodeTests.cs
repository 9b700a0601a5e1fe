using System;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.DataLayer;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    [Collection(RunningHost.Collection)]
    public class LinkCodeTests
    {
        /// <summary>
        /// The host is taken only so that it has started; the test calls the data adapter and the
        /// action directly.
        /// </summary>
        public LinkCodeTests(RunningHost host)
        {
        }

        [Fact]
        public void AShortenedLinksCodeGivesBackTheLinkAndACodeOfAnotherLengthIsRefused()
        {
            // Ten upper-case hex characters from a new Guid, so runs do not reuse a code; "ABC",
            // three long, is refused for its length.
            string code = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            DataAdapterFactory.Instance.GetLinkCodeMappingDataAdapter().Save(code, "http://127.0.0.1/flow?id=1");

            Assert.Equal(code, DataAdapterFactory.Instance.GetLinkCodeMappingDataAdapter().GetCode("http://127.0.0.1/flow?id=1"));
            Assert.Equal("http://127.0.0.1/flow?id=1", new LinkCodeMappingAction().GetOriginalLink(code));
            Assert.Throws<ArgumentException>(() => new LinkCodeMappingAction().GetOriginalLink("ABC"));
            // A code already mapped cannot be saved again for another link.
            Assert.Throws<InvalidOperationException>(() => DataAdapterFactory.Instance.GetLinkCodeMappingDataAdapter().Save(code, "http://127.0.0.1/other"));
        }
    }
}
