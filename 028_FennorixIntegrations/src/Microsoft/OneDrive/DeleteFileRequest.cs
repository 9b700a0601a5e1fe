/*
 * Carries only the joined folder-and-name path of a file to delete.
 */
namespace Fennorix.Integrations.Microsoft.OneDrive
{
	public class DeleteFileRequest
	{
		public string Path { get; set; }
	}
}
