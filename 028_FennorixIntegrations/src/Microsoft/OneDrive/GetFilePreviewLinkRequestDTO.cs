/*
 * Name and folder the mapper joins into a preview-link request path.
 */
namespace Fennorix.Integrations.Microsoft.OneDrive
{
	public class GetFilePreviewLinkRequestDTO
	{
		public string Name { get; set; }
		public string Path { get; set; }
	}
}
