using System;
using System.IO;
using System.Web;
using Fennorix.SAM.Mvc.Models;
using Newtonsoft.Json;

namespace Fennorix.SAM.Mvc.Site.Helpers
{
    /// <summary>
    /// Turns an uploaded file into the value a file system parameter stores.
    /// </summary>
    public static class FileUploaderHelper
    {
        /// <summary>
        /// The file's content in Base64 and its extension, as JSON.
        /// </summary>
        public static string TransformFileToSerializedBase64String(HttpPostedFileBase file)
        {
            var content = new MemoryStream();
            file.InputStream.CopyTo(content);
            return JsonConvert.SerializeObject(new SystemParameterFileModel { Base64 = Convert.ToBase64String(content.ToArray()), ExtensionFile = Path.GetExtension(file.FileName) });
        }
    }
}
