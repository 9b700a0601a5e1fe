/*
 * Wraps a fetched file's bytes; Content is set inside the class, here through the constructor.
 */
namespace Fennorix.Integrations.Microsoft.OneDrive
{
	public class GetFileResponse
	{
		public GetFileResponse()
		{
		}

		public GetFileResponse(byte[] content)
			: this()
		{
			Content = content;
		}

		public byte[] Content { get; private set; }
	}
}
