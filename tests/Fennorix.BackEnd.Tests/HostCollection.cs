using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The test classes that reach the host share one running host: its operations can be
    /// published only once in a process.
    /// </summary>
    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<RunningHost>
    {
    }
}
