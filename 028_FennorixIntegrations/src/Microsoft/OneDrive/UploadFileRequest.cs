namespace Fennorix.Integrations.Microsoft.OneDrive
{
	public class UploadFileRequest
	{
		/// <summary>
		/// Folder to upload into.
		/// </summary>
		public string Path { get; set; }
		public string FileName { get; set; }
		public byte[] Content { get; set; }
	}
}
