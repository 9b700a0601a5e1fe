using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The test classes that share one running host: Remoting publishes each operation once a
    /// process, so a second host in the same run could not start.
    /// </summary>
    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<RunningHost>
    {
    }
}
