/*
 * Carries only the joined path of a file for a preview-link request.
 */
namespace Fennorix.Integrations.Microsoft.OneDrive
{
	public class GetFilePreviewLinkRequest
	{
		public string Path { get; set; }
	}
}
