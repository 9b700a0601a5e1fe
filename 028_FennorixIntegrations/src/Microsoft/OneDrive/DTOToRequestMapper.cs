/*
 * Extension methods turn each incoming DTO into the request object for its file operation. Upload
 * builds the file name, and the others join folder and name into one path.
 */
namespace Fennorix.Integrations.Microsoft.OneDrive
{
	using System.IO;
	using Fennorix.Integrations.Microsoft.OneDrive.DTOs;

	public static class DTOToRequestMapper
	{
		public static UploadFileRequest ToRequest(this UploadFileRequestDTO uploadDto)
		{
			var originalName = uploadDto.OriginalName;

			// A non-empty Name replaces the stem but keeps OriginalName's extension with its dot:
			// Name "report" and OriginalName "draft.pdf" give "report.pdf".
			if (!string.IsNullOrEmpty(uploadDto.Name))
			{
				string extension = Path.GetExtension(uploadDto.OriginalName);
				originalName = uploadDto.Name + extension;
			}

			return new UploadFileRequest
			{
				Path = uploadDto.Path,
				FileName = originalName,
				Content = uploadDto.Content
			};
		}
		public static DeleteFileRequest ToRequest(this DeleteFileRequestDTO deleteDto)
		{			
			// Joins with a single slash: Path "docs" and Name "a.txt" give "docs/a.txt", and a
			// null Path gives "/a.txt".
			return new DeleteFileRequest
            {
				Path = deleteDto.Path + @"/" + deleteDto.Name
            };
		}
		public static GetFileRequest ToRequest(this GetFileRequestDTO getDto)
		{			
			return new GetFileRequest
            {
				Path = getDto.Path + @"/" + getDto.Name
            };
		}
		public static GetFilePreviewLinkRequest ToRequest(this GetFilePreviewLinkRequestDTO getLinkDto)
		{
			return new GetFilePreviewLinkRequest
			{
				Path = getLinkDto.Path + @"/" + getLinkDto.Name
			};
		}
	}
}
