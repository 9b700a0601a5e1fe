/*
 * Reads a whole zip stream into memory and returns one DocumentDTO per archive entry, named by the
 * entry's full path. Disposing the archive also closes the stream that was passed in.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Fennorix.Integrations.DocuSign
{
    public class ZipHelper
    {
        public static List<DocumentDTO> ExtractFilesFromZip(Stream zipStream)
        {
            var filesData = new List<DocumentDTO>();

            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Read))
            {
                // Entries are read inside the using block because they cannot be opened once the
                // archive is disposed.
                ProcessZipEntries(archive.Entries, filesData);
            }

            return filesData;
        }

        private static void ProcessZipEntries(IEnumerable<ZipArchiveEntry> entries, List<DocumentDTO> filesData)
        {
            foreach (var entry in entries)
            {
                var fileContent = ExtractFileData(entry);
                // Directory entries are also listed in Entries, so they are added here with empty
                // content.
                filesData.Add(new DocumentDTO(entry.FullName, fileContent));
            }
        }

        private static byte[] ExtractFileData(ZipArchiveEntry entry)
        {
            using (var ms = new MemoryStream())
            {
                entry.Open().CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
