/*
 * Carries only the joined folder-and-name path of a file to fetch.
 */
namespace Fennorix.Integrations.Microsoft.OneDrive
{
	public class GetFileRequest
	{
		public string Path { get; set; }
	}
}
