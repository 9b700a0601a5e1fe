/*
 * Enumerates serializable attachment, file and folder operations.
 */
namespace Fennorix.Steps.Configuration
{
	using System;

	using Fennorix.DataSource.Configuration;
	using TimeUnit = Fennorix.Common.TimeUnit;

	[Serializable]
	public enum FileOperation
	{
		AttachmentAdd,
		AttachmentCopy,
		AttachmentDelete,
		AttachmentExists,
		AttachmentReadText,
		AttachmentRename,
		/// <summary>
		/// Set explicitly to 16, one past FolderRename (15), so its value collides with no other
		/// member.
		/// </summary>
		AttachmentExportToFileSystem = 16,
		/// <summary>
		/// Restarts numbering at 6, right after AttachmentRename (5), so FileExists is 7 and
		/// FolderRename is 15.
		/// </summary>
		FileCopy = 6,
		FileExists,
		FileMove,
		FileReadText,
		FileRename,
		FolderCreate,
		FolderExists,
		FolderFileNumber,
		FolderFileList,
		FolderRename
	}
}
