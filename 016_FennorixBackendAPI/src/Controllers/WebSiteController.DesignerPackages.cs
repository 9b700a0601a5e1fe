using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.Bpmn.Utils;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Newtonsoft.Json.Linq;
using Qframework.Common.Exceptions;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's package operations that answer in the designer's own models (019's
    /// PackageBaseModel, PackageLogModel, ...): a package's history, the user's recent versions, the
    /// working copies of packages and versions, undoing a template's or version's check-out, taking
    /// ownership, a BPMN version's validation and the patterns of new templates and versions.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public object GetPackageLog(Guid packageId)
        {
            // Every entry and the count are marked valid. ActionDescription repeats ActionName,
            // and the log's PackageId is copied onto each entry.
            var log = PackageAction.GetPackageLogById(packageId);
            return new
            {
                IsValidEntriesCount = true,
                Entries = log.Entries.Select(entry => new
                {
                    log.PackageId, Timestamp = entry.Time, User = new { Id = entry.UserId, Name = entry.UserName },
                    entry.ActionName, ActionDescription = entry.ActionName, entry.Source, entry.Comment, IsValid = true
                }).ToList()
            };
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<object> GetMyRecentTemplateVersions()
        {
            // Every recent item is modelled as a Version.
            return PackageAction.GetMyRecentTemplateVersions().ConvertAll(version => ToPackageModel(version, PackageType.Version));
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public SimplePackageRequestResponse UpdatePackageTemp(JObject package)
        {
            // Id is required, because the Guid cast throws when it is absent. A null or absent
            // Name or Description keeps the stored value, so neither can be cleared to null here.
            var workingCopy = PackageAction.GetPackageTemp(new SimplePackageRequestResponse((Guid)package["Id"]));
            workingCopy.Name = (string)package["Name"] ?? workingCopy.Name;
            workingCopy.Description = (string)package["Description"] ?? workingCopy.Description;
            return PackageAction.UpdatePackageTemp(workingCopy);
        }

        /// <summary>
        /// The version's name, description, draft state and graph stored in its working copy, and the
        /// name, description and notifications of each posted step (a step's configuration panel).
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public SimplePackageRequestResponse UpdateTemplateVersionTemp(JObject version)
        {
            var workingCopy = PackageAction.GetPackageTemp(new SimplePackageRequestResponse((Guid)version["Id"]));
            workingCopy.Name = (string)version["Name"] ?? workingCopy.Name;
            workingCopy.Description = (string)version["Description"] ?? workingCopy.Description;
            // Only a version's working copy takes IsDraft, the graph and the steps. For any other
            // package only the name and description change.
            var versionCopy = workingCopy as TemplateVersionRequestResponse;
            if (versionCopy != null)
            {
                versionCopy.IsDraft = (bool?)version["IsDraft"] ?? versionCopy.IsDraft;
                // An absent or null GraphicXml keeps the stored graph.
                if (version["GraphicXml"] != null && version["GraphicXml"].Type != JTokenType.Null)
                    versionCopy.GraphicXml = version["GraphicXml"].ToObject<XmlDocument>();
                // Missing or non-array Steps changes nothing. Posted steps that are not in the
                // copy are skipped, and steps that were not posted stay as they are. A posted step
                // without an Id throws.
                foreach (JToken posted in version["Steps"] as JArray ?? new JArray())
                {
                    var step = versionCopy.Steps.Find(s => s.Id == (Guid)posted["Id"]);
                    if (step == null)
                        continue;
                    step.Name = (string)posted["Name"] ?? step.Name;
                    step.Description = (string)posted["Description"] ?? step.Description;
                    step.SendsNotifications = (bool?)posted["SendsNotifications"] ?? step.SendsNotifications;
                }
            }
            return PackageAction.UpdatePackageTemp(workingCopy);
        }

        /// <summary>
        /// The package's owner becomes the user who asks (the designer posts the package alone).
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public void UpdatePackageOwnerInfo(JObject package)
        {
            // Only the posted Id is read.
            PackageAction.UpdatePackageOwnerInfo(new SimplePackageRequestResponse((Guid)package["Id"]));
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public object UndoCheckOutTemplate(SimplePackageRequestResponse req)
        {
            return ToPackageModel(PackageAction.UndoCheckOutPackage(req), PackageType.Template);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public object UndoCheckOutTemplateVersion(SimplePackageRequestResponse req)
        {
            // Both undo operations make the same call and differ only in the PackageType of the
            // model.
            return ToPackageModel(PackageAction.UndoCheckOutPackage(req), PackageType.Version);
        }

        /// <summary>
        /// The faults of a BPMN version's graph (the posted one, else its working copy's): each
        /// one for which the graph cannot be read as BPMN. A version with no graph has none.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public List<object> ValidateBPMNTemplateVersion(JObject version)
        {
            // A posted graph takes precedence over the working copy's. A working copy that is not
            // a version gives null and so no faults.
            var graph = version["GraphicXml"] != null && version["GraphicXml"].Type != JTokenType.Null ? version["GraphicXml"].ToObject<XmlDocument>()
                : (PackageAction.GetPackageTemp(new SimplePackageRequestResponse((Guid)version["Id"])) as TemplateVersionRequestResponse)?.GraphicXml;
            var errors = new List<object>();
            if (graph?.DocumentElement == null)
                return errors;
            try
            {
                // The graph is converted to standard BPMN and then read back. Any exception in
                // either step becomes a single fault on Guid.Empty, so the list never holds more
                // than one entry.
                BpmnXmlHelper.BpmnXmlToTemplate(XDocument.Parse(GraphXmlHelper.FennorixBPMNToStandardBPMN(graph)));
            }
            catch (Exception fault)
            {
                errors.Add(new { TemplateStepId = Guid.Empty, ValidationErrors = new List<string> { fault.Message } });
            }
            return errors;
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public object GetSimpleTemplatePatternById(Guid templatePatternId)
        {
            // All patterns are loaded and filtered in memory. An unknown id throws
            // ObjectNotFoundException.
            var pattern = new TemplatePatternAction(ActionId).GetTemplatePatterns().FirstOrDefault(p => p.Id == templatePatternId);
            if (pattern == null)
                throw new ObjectNotFoundException("TemplatePattern " + templatePatternId);
            return new { pattern.Id, pattern.Name, pattern.IsBpmn, pattern.Category };
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<object> GetTemplateVersionPatterns()
        {
            // A version pattern's Id is its PackageId.
            return new TemplatePatternAction(ActionId).GetTemplateVersionPatternsFromResources()
                .ConvertAll(pattern => (object)new { Id = pattern.PackageId, pattern.Name, pattern.Description, pattern.IsBpmn, PackageType = PackageType.Version });
        }

        /// <summary>
        /// A package tree item as the designer's PackageBaseModel reads it.
        /// </summary>
        private static object ToPackageModel(SimplePackageRequestResponse item, PackageType type)
        {
            // A CheckOutBy of Guid.Empty means not checked out, and then CheckoutBy is null.
            return new
            {
                Id = item.PackageId, item.ContainerId, item.ContainerName, item.Name, item.Description, item.Comment, PackageType = type,
                item.TimeCreated, CreatedBy = new { Id = item.CreatedBy, Name = item.CreatedByName },
                item.TimeLastModified, ModifiedBy = new { Id = item.ModifiedBy, Name = item.ModifiedByName },
                Owner = item.OwnerName, item.NotifyChanges, CheckoutDate = item.CheckOutDate,
                CheckoutBy = item.CheckOutBy == Guid.Empty ? null : new { Id = item.CheckOutBy, Name = item.CheckOutByName },
                CheckoutStatus = item.CheckOutBy == Guid.Empty ? CheckoutStatus.NotCheckedOut : CheckoutStatus.CheckedOut
            };
        }
    }
}
