/*
 * Keeps temporary flow attachments as files in one folder on the web server's disk, each file
 * named by its attachment id. The folder is the value of
 * FlowConfigurationParameter.LocalTempStoragePath mapped through the current request's
 * Server.MapPath, so every method needs HttpContext.Current to be set. Uploading overwrites any
 * file with the same id, reading throws when the file is missing, and deleting a missing file does
 * nothing.
 */
using Qframework.Common.Configuration;
using Qframework.Common.Exceptions;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common.Properties;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using Qframework.Common;
using Fennorix.Common;

namespace Fennorix.DataLayer.Storage
{
    ///<inheritdoc/>
    public class TempLocalStorage : ITempStorage
    {
        ///<inheritdoc/>
        public async Task DeleteTempAttachmentAsync(Guid attachmentId, Guid userId)
        {
            string path = GetAttachmentPath(attachmentId);

            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        ///<inheritdoc/>
        public async Task<byte[]> GetTempAttachmentContentAsync(Guid attachmentId, Guid userId)
        {
            string path = GetAttachmentPath(attachmentId);
            
            if (!File.Exists(path))
            {
                // The message includes the full physical path of the missing file.
                throw new FunctionalException(GlobalizationHelper.FormatString(Resources.TempAttachmentNotFoundInLocalStorage, path));
            }

            return await ReadTempAttachmentFileAsync(path);
        }

        ///<inheritdoc/>
        public async Task UploadTempAttachmentAsync(FlowAttachment attachment, Guid userId)
        {
            await SaveTempAttachmentAsync(attachment);
        }

        private async Task SaveTempAttachmentAsync(FlowAttachment attachment)
        {
            string path = GetAttachmentPath(attachment.Id);
            // The folder is created on upload, since reads and deletes only check for the file.
            TryCreateFolder();

            // The old file is removed because FileMode.OpenOrCreate does not truncate, so shorter
            // content written over a longer file would leave the old tail bytes.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            await WriteTempAttachmentFileAsync(path, attachment.Content);
        }

        private string GetAttachmentPath(Guid attachmentId)
        {
            return Path.Combine(GetPath(FlowConfigurationParameter.LocalTempStoragePath), attachmentId.ToString());
        }
        private void TryCreateFolder()
        {
            string path = GetPath(FlowConfigurationParameter.LocalTempStoragePath);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        private static async Task<byte[]> ReadTempAttachmentFileAsync(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                // The buffer is sized to the whole file, so the content is returned as one array.
                byte[] buffer = new byte[stream.Length];
                var count = await stream.ReadAsync(buffer, 0, buffer.Length);
                return buffer;
            }
        }

        private static async Task WriteTempAttachmentFileAsync(string path, byte[] bytes)
        {
            using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate))
            {
                await stream.WriteAsync(bytes, 0, bytes.Length);
                await stream.FlushAsync();
            }
        }

        private string GetPath(string path)
        {
            return HttpContext.Current.Server.MapPath(path);
        }
    }
}
