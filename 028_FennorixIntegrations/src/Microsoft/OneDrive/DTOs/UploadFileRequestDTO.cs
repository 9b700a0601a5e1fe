namespace Fennorix.Integrations.Microsoft.OneDrive.DTOs
{
	/// <summary>
	/// A file to upload: Name, when given, renames it and keeps the extension of OriginalName.
	/// </summary>
	public class UploadFileRequestDTO
	{
		public string OriginalName { get; set; }
		public string Name { get; set; }
		public string Path { get; set; }
		public byte[] Content { get; set; }
	}
}
