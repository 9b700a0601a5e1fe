using System.Runtime.Caching;

namespace Qframework.Cache
{
	/// <summary>
	/// The process's in-memory cache, named after the configuration folder the host initializes it
	/// with.
	/// </summary>
	public class CacheManager
	{
		public static CacheManager Instance { get; } = new CacheManager();

		public string ConfigurationPath { get; private set; }

		public MemoryCache Cache { get; private set; }

		public void Initialize(string path)
		{
			ConfigurationPath = path;
			Cache = new MemoryCache("Qframework.Cache");
		}
	}
}
