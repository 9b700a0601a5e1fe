using System;
using System.Threading.Tasks;
using System.Web;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public partial class PackageController
    {
        /// <summary>
        /// Imports a package file read by ImportPackageFile into the package, once its name suits
        /// the package's kind; the reply carries the back end's messages.
        /// </summary>
        private async Task<ValidationResult> ImportPackageInternal(PackageMessage packageEntity, HttpPostedFileBase packageFile, Guid packageId,
            bool fixMissingReferences, bool updateParameters, ExportFileFormat format, bool? createCopy)
        {
            var result = await this.ValidateFileName(packageFile.FileName, format, packageId);
            if (result.Success)
            {
                var messages = await this.PackageActions.ImportPackage(packageEntity, packageId, fixMissingReferences, updateParameters, createCopy);
                result.ErrorMessage = string.Join(Environment.NewLine, messages);
            }

            return result;
        }
    }
}
