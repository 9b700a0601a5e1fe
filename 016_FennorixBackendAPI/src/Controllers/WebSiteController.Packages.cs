using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's package operations: the user's operations on a package (those its
    /// containers give included), template patterns, new packages and templates, check-out and
    /// check-in, the working copy, deletion and the export file.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<PackageOperation> GetMyPackageSecurityDescriptor(Guid packageId)
        {
            return new SecurityAction(ActionId).GetMyPackageSecurityDescriptorModel(packageId, true);
        }

        /// <summary>
        /// The filter checks the Create operation before a package is made. CreateNewTemplate
        /// carries the same gate.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Create)]
        public PackageRequestResponse CreateNewPackage(NewPackageRequest req)
        {
            return PackageAction.CreateNewPackage(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<TemplateRequestResponse> GetSimpleTemplatePatterns()
        {
            return new TemplatePatternAction(ActionId).GetTemplatePatternsFromResources();
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Create)]
        public PackageRequestResponse CreateNewTemplate(NewTemplateRequest req)
        {
            // A new template goes through the same CreateNewPackage call as a package.
            return PackageAction.CreateNewPackage(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse CheckOutPackage(SimplePackageRequestResponse req)
        {
            return PackageAction.CheckOutPackage(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse UndoCheckOutPackage(SimplePackageRequestResponse req)
        {
            return PackageAction.UndoCheckOutPackage(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse CheckInPackage(PackageRequestResponse req)
        {
            return PackageAction.CheckInPackage(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse UpdateTemplateTemp(TemplateRequestResponse req)
        {
            // Saves the working copy through UpdatePackageTemp. It is gated by Update, like
            // check-out and check-in.
            return PackageAction.UpdatePackageTemp(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Delete)]
        public VoidResponse DeletePackage(SimplePackageRequestResponse req)
        {
            return PackageAction.DeletePackage(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public PackageRequestResponse GetPackageTemp(Guid packageId)
        {
            // The bare id is wrapped in the request type the action takes.
            return PackageAction.GetPackageTemp(new SimplePackageRequestResponse(packageId));
        }

        /// <summary>
        /// The package with everything under it as its export file (the XML of its message), gzipped if asked; a BPMN
        /// file is not made here.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Export)]
        public byte[] ExportPackageFile(Guid packageId, bool isRecursive, bool gZipCompress, bool useBpmn)
        {
            var file = new MemoryStream();
            // When compressing, disposing the GZipStream writes its final block and closes file.
            // Without compression, the using closes file itself. Either way ToArray must come
            // after the using block, and it still works on a closed MemoryStream.
            using (var output = gZipCompress ? (Stream)new GZipStream(file, CompressionMode.Compress) : file)
                new XmlSerializer(typeof(PackageMessage)).Serialize(output, PackageAction.ExportPackage(new ExportPackageRequest { PackageId = packageId }));
            return file.ToArray();
        }
    }
}
