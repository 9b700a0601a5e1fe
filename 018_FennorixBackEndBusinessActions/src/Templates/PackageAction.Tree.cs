using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Qform;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using TemplateStepMessage = Fennorix.BusinessLayer.Messages.Templates.TemplateStepMessage;
using TemplateStepConnectionMessage = Fennorix.BusinessLayer.Messages.Templates.Actions.TemplateStepConnectionMessage;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The package tree: reading it, check-out, working copy, check-in and undo, delete, log,
    /// search, the items of a package and export/import.
    /// </summary>
    public partial class PackageAction
    {
        /// <summary>
        /// The source written with every log entry of this class.
        /// </summary>
        private const string LogSource = "PackageAction";

        private PackageDataAdapter Packages
        {
            get { return DataAdapterFactory.Instance.GetPackageDataAdapter(this.TenantId); }
        }

        #region Reading

        /// <summary>
        /// The package with its items and, recursively, everything under it.
        /// </summary>
        public PackageRequestResponse GetPackageTreeByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return this.ReadTree(packageId, true, context);
            }
        }

        /// <summary>
        /// The package with its items and the packages right under it, without their items.
        /// </summary>
        public PackageRequestResponse GetPackageById(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return this.ReadTree(packageId, false, context);
            }
        }

        /// <summary>
        /// The package's own fields, without items or sub-packages.
        /// </summary>
        public PackageRequestResponse GetPackageBasicInfoByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                var package = this.LoadPackage(packageId, context);
                var response = NewResponse(package);
                this.FillSimplePackageRequestResponse(response, package);
                return response;
            }
        }

        public List<Guid> GetPackageBranch(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                // The ids of the package and of the packages above it. The branch methods below
                // read it as the package's own id first.
                return this.Packages.GetPackageParents(packageId, context);
            }
        }

        public PackageLogResponse GetPackageLogById(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                // An unknown id throws before the log is read.
                var package = this.LoadPackage(packageId, context);
                var response = new PackageLogResponse { PackageId = packageId };
                foreach (var entry in this.Packages.GetLogEntries(package, context))
                {
                    response.Entries.Add(new PackageLogEntryMessage
                    {
                        ActionName = entry.ActionName,
                        Source = entry.Source,
                        UserId = entry.UserId,
                        UserName = entry.UserName,
                        Comment = entry.Comment,
                        Time = entry.Time,
                    });
                }
                return response;
            }
        }

        public TemplateRequestResponse GetTemplateStages(SimpleTemplateRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                // TemplateId wins when set. A package that is not a Template is reported as not
                // found.
                var template = this.LoadPackage(req.TemplateId != Guid.Empty ? req.TemplateId : req.PackageId, context) as Template;
                if (template == null)
                    throw new ObjectNotFoundException(Resources.Package + " " + req.PackageId);
                DataAdapterFactory.Instance.GetTemplateDataAdapter(this.TenantId).FillStages(template, context);
                var response = new TemplateRequestResponse();
                this.FillPackageRequestResponse(response, template);
                // a checked-out template's stages stand in its working copy
                var workingCopy = this.Packages.GetPackageTemp(template.Id, context) as TemplateRequestResponse;
                if (workingCopy != null)
                    response.Stages = workingCopy.Stages ?? new List<TemplateStageMessage>();
                return response;
            }
        }

        public PackageRequestResponse GetTemplateData(SimplePackageRequestResponse req)
        {
            return this.GetItems(req);
        }

        public PackageRequestResponse GetTemplateRoles(SimplePackageRequestResponse req)
        {
            return this.GetItems(req);
        }

        public PackageRequestResponse GetDataDomains(SimplePackageRequestResponse req)
        {
            return this.GetItems(req);
        }

        public PackageRequestResponse GetCustomForms(SimplePackageRequestResponse req)
        {
            return this.GetItems(req);
        }

        public PackageRequestResponse GetTemplateEventHandlers(SimplePackageRequestResponse req)
        {
            return this.GetItems(req);
        }

        public PackageRequestResponse GetTemplateIntegrations(SimplePackageRequestResponse req)
        {
            return this.GetItems(req);
        }

        public PackageRequestResponse GetTemplateWorklets(SimplePackageRequestResponse req)
        {
            return this.GetItems(req);
        }

        /// <summary>
        /// The package with the items it declares, without sub-packages.
        /// </summary>
        private PackageRequestResponse GetItems(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                var package = this.LoadPackage(req.PackageId, context);
                this.Packages.FillItems(package, context);
                var response = NewResponse(package);
                this.FillPackageRequestResponse(response, package);
                return response;
            }
        }

        /// <summary>
        /// The data of the package and of every package above it, the package's own first.
        /// </summary>
        public TemplateDataMessage GetTemplateDataWholeBranch(PackageDataRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // GetPackageParents is queried again below for the domains of the same branch.
                var data = this.Packages.GetPackageParents(req.PackageId, context).SelectMany(id => this.Packages.GetData(id, context));
                // With no data types asked for, the data of the whole branch is returned
                // unfiltered.
                if (req.DataTypes != null && req.DataTypes.Count > 0)
                {
                    // Domains are looked up anywhere in the branch. A domain id found twice makes
                    // ToDictionary throw ArgumentException.
                    var domains = this.Packages.GetPackageParents(req.PackageId, context).SelectMany(id => this.Packages.GetDataDomains(id, context))
                        .ToDictionary(d => d.Id, d => d.DataTypeName);
                    // Data whose domain is not in the branch is dropped, even if its type would
                    // match.
                    data = data.Where(d => domains.ContainsKey(d.DomainId) && req.DataTypes.Contains(domains[d.DomainId]));
                }
                return ToDataMessage(data);
            }
        }

        public TemplateRoleMessage GetTemplateRolesWholeBranchByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return ToRoleMessage(this.Packages.GetPackageParents(packageId, context).SelectMany(id => this.Packages.GetRoles(id, context)));
            }
        }

        /// <summary>
        /// The version's graph: its steps and connections with the version's items.
        /// </summary>
        public TemplateVersionRequestResponse GetTemplateVersionGraphInfo(SimpleTemplateVersionRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                var version = new TemplateVersion(req.TemplateId, req.VersionId);
                DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId).FillAll(version, context);
                // The cast always holds, because CreateVersionRequestResponse builds a
                // TemplateVersionRequestResponse.
                return (TemplateVersionRequestResponse)this.CreateVersionRequestResponse(version);
            }
        }

        public TemplateStepMessage GetTemplateStep(TemplateStepRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // req.PackageId is used as the version's id. A step id not among that version's
                // steps gives ObjectNotFoundException.
                var version = new TemplateVersion { Id = req.PackageId };
                DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId).FillSteps(version, context);
                var step = version.Steps.FirstOrDefault(s => s.Id == req.TemplateStepId);
                if (step == null)
                    throw new ObjectNotFoundException("TemplateStep " + req.TemplateStepId);
                return ToStepMessage(step);
            }
        }

        public List<SearchPackageItemResponse> SearchPackageItem(SearchPackageItemRequest req)
        {
            return this.Search(req.Name, new List<TemplateItemType> { req.ItemType }, req.Location, req.PackageId);
        }

        public List<SearchPackageItemResponse> SearchPackageItemByItemTypes(SearchPackageItemByItemTypesRequest req)
        {
            // A null list of types searches nothing and returns an empty list.
            return this.Search(req.Name, req.ItemTypes ?? new List<TemplateItemType>(), req.Location, req.PackageId);
        }

        private List<SearchPackageItemResponse> Search(string name, List<TemplateItemType> itemTypes, SearchPackageItemLocation location, Guid packageId)
        {
            // Types missing from this map are skipped. TemplateSteps and Step search the same
            // table, so asking for both lists each step twice, once per type.
            var tables = new Dictionary<TemplateItemType, string>
            {
                { TemplateItemType.ApplicationData, "template_data" },
                { TemplateItemType.TemplateRole, "template_role" },
                { TemplateItemType.DataDomain, "data_domain" },
                { TemplateItemType.CustomForm, "custom_form" },
                { TemplateItemType.TemplateSteps, "template_step" },
                { TemplateItemType.Step, "template_step" },
            };
            var result = new List<SearchPackageItemResponse>();
            using (var context = new DataAccessContext())
            {
                // Any location other than the two below leaves packageIds null for SearchItems.
                List<Guid> packageIds = null;
                if (location == SearchPackageItemLocation.SinglePackage)
                    packageIds = new List<Guid> { packageId };
                else if (location == SearchPackageItemLocation.PackageAncestors)
                    packageIds = this.Packages.GetPackageParents(packageId, context);

                foreach (var itemType in itemTypes.Where(tables.ContainsKey))
                {
                    foreach (var item in this.Packages.SearchItems(tables[itemType], name, packageIds, context))
                        result.Add(new SearchPackageItemResponse { Id = item.Item1, Name = item.Item2, ContainerId = item.Item3, ItemType = itemType });
                }
            }
            return result;
        }

        /// <summary>
        /// The package of the id, of its own type; throws when the tenant has none.
        /// </summary>
        private PackageBase LoadPackage(Guid packageId, DataAccessContext context)
        {
            // GetPackageById gives the package's own subtype (Template, TemplateVersion or
            // Package) or null.
            var package = this.Packages.GetPackageById(packageId, context);
            if (package == null)
                throw new ObjectNotFoundException(Resources.Package + " " + packageId);
            this.FillUsers(package, context);
            return package;
        }

        private void FillUsers(PackageBase package, DataAccessContext context)
        {
            var users = DataAdapterFactory.Instance.GetUserDataAdapter(this.TenantId);
            // Only the users that are set are filled, in place, so a package never checked out
            // keeps a null CheckoutBy.
            foreach (var user in new[] { package.Owner, package.CreatedBy, package.ModifiedBy, package.CheckoutBy })
            {
                if (user != null)
                    users.Fill(user, context);
            }
        }

        /// <summary>
        /// Recursive reads the whole subtree with content. Otherwise, direct children carry only
        /// their own fields and users.
        /// </summary>
        private PackageRequestResponse ReadTree(Guid packageId, bool recursive, DataAccessContext context)
        {
            var package = this.LoadPackage(packageId, context);
            this.FillContent(package, context);
            var response = NewResponse(package);
            this.FillPackageRequestResponse(response, package);
            response.SubItems = new List<PackageRequestResponse>();
            foreach (var childId in this.Packages.GetChildren(packageId, context))
            {
                if (recursive)
                {
                    response.SubItems.Add(this.ReadTree(childId, true, context));
                }
                else
                {
                    var child = this.LoadPackage(childId, context);
                    var childResponse = NewResponse(child);
                    this.FillSimplePackageRequestResponse(childResponse, child);
                    response.SubItems.Add(childResponse);
                }
            }
            return response;
        }

        /// <summary>
        /// Reads what the package holds besides its own row: items, a template's stages, a
        /// version's graph.
        /// </summary>
        private void FillContent(PackageBase package, DataAccessContext context)
        {
            // Every package has items. Stages and steps are read only for the matching subtype.
            this.Packages.FillItems(package, context);
            if (package is Template)
                DataAdapterFactory.Instance.GetTemplateDataAdapter(this.TenantId).FillStages((Template)package, context);
            if (package is TemplateVersion)
                DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId).FillSteps((TemplateVersion)package, context);
        }

        #endregion

        #region Check-out, working copy, check-in

        /// <summary>
        /// Checks the package out to the user, with a working copy of its content. Refused while
        /// another user has it checked out.
        /// </summary>
        public SimplePackageRequestResponse CheckOutPackage(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                var package = this.LoadPackage(req.PackageId, context);
                // Checking out again as the same user is allowed and changes nothing, so an
                // existing working copy is kept.
                if (package.CheckoutBy != null && package.CheckoutBy.Id != this.UserId)
                    throw new FunctionalException(Resources.PackageMustBeCheckedIn);

                if (package.CheckoutBy == null)
                {
                    this.Packages.UpdateCheckoutUser(package, new User(this.UserId), context);
                    // The working copy starts from the content stored now, so edits made before
                    // the check-out are its base.
                    this.Packages.UpdatePackageTemp(this.ReadStoredWorkingCopy(package, context), context);
                    this.Packages.WriteLogEntry(LogSource, "CheckOut", this.UserId, package.Id, null, null, req.Comment, context);
                }
                context.Commit();
                package = this.LoadPackage(req.PackageId, context);
                return this.FillSimplePackageRequestResponse(package);
            }
        }

        /// <summary>
        /// Drops the working copy and the check-out; only the user who checked the package out may.
        /// </summary>
        public SimplePackageRequestResponse UndoCheckOutPackage(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                var package = this.LoadCheckedOutPackage(req.PackageId, context);
                // Only a version's working copy (the TemplateVersionTempRequestResponse made at
                // check-out) has designer forms to undo.
                var versionTemp = this.Packages.GetPackageTemp(package.Id, context) as TemplateVersionTempRequestResponse;
                if (versionTemp != null)
                    new QformService(this.TenantId, this.UserId).UndoCheckOutQformIfNecessary(versionTemp);
                // The working copy is not merged, so undoing drops any edits made since the
                // check-out.
                this.Packages.SetCheckedInState(package, context);
                this.Packages.WriteLogEntry(LogSource, "UndoCheckOut", this.UserId, package.Id, null, null, req.Comment, context);
                context.Commit();
                package = this.LoadPackage(req.PackageId, context);
                return this.FillSimplePackageRequestResponse(package);
            }
        }

        /// <summary>
        /// Stores the content of the request (or, where it carries none, the working copy) as the
        /// package's content and checks the package in; only the user who checked it out may.
        /// </summary>
        public SimplePackageRequestResponse CheckInPackage(PackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                var package = this.LoadCheckedOutPackage(req.PackageId, context);
                var content = req;
                // A request without any of the five item lists is a plain check-in: the working
                // copy is stored, and the request itself when no working copy exists.
                if (req.TemplateData == null && req.TemplateRoles == null && req.DataDomains == null && req.CustomForms == null && req.TemplateParameters == null)
                    content = this.Packages.GetPackageTemp(package.Id, context) ?? req;
                // The form designer checks the version's designer forms in; the data and roles their
                // forms lack become optional in the steps' scopes.
                if (content is TemplateVersionRequestResponse)
                    new QformService(this.TenantId, this.UserId).CheckInQformIfNecessary((TemplateVersionRequestResponse)content, context);

                // Ids are kept (no copy manager), so the stored items replace those of the same
                // ids.
                var stored = this.CreateNewTemplateVersionPackage(content, false, new GuidCopyManager());
                package.Data = stored.Data;
                package.Roles = stored.Roles;
                package.DataDomains = stored.DataDomains;
                package.CustomForms = stored.CustomForms;
                package.Parameters = stored.Parameters;
                // A blank name keeps the stored name. A null description keeps the stored one,
                // while an empty string clears it.
                if (!string.IsNullOrWhiteSpace(req.Name))
                    package.Name = req.Name;
                if (req.Description != null)
                    package.Description = req.Description;
                package.ModifiedBy = new User(this.UserId);

                this.Packages.UpdateAll(package, context);
                // Stages come only from template content that is not a version's, so a version
                // check-in never rewrites its template's stages.
                if (package is Template && stored is Template && content is TemplateRequestResponse && !(content is TemplateVersionRequestResponse))
                {
                    ((Template)package).Stages = ((Template)stored).Stages;
                    DataAdapterFactory.Instance.GetTemplateDataAdapter(this.TenantId).UpdateStages((Template)package, context);
                }
                // The whole graph replaces the stored one: steps, connections, graphic
                // configuration and both flow form configurations.
                if (package is TemplateVersion && stored is TemplateVersion)
                {
                    ((TemplateVersion)package).Steps = ((TemplateVersion)stored).Steps;
                    ((TemplateVersion)package).Connections = ((TemplateVersion)stored).Connections;
                    ((TemplateVersion)package).GraphicConfiguration = ((TemplateVersion)stored).GraphicConfiguration;
                    ((TemplateVersion)package).GraphXml = ((TemplateVersion)stored).GraphXml;
                    ((TemplateVersion)package).FlowFormConfiguration = ((TemplateVersion)stored).FlowFormConfiguration;
                    ((TemplateVersion)package).FlowEditFormConfiguration = ((TemplateVersion)stored).FlowEditFormConfiguration;
                    DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId).Update((TemplateVersion)package, context);
                    DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId).UpdateSteps((TemplateVersion)package, context);
                    DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId).UpdateFormConfiguration((TemplateVersion)package, context);
                }
                // The check-in state is set last, inside the same transaction as the content, so a
                // failure leaves the package checked out.
                this.Packages.SetCheckedInState(package, context);
                this.Packages.WriteLogEntry(LogSource, "CheckIn", this.UserId, package.Id, null, null, req.Comment, context);
                context.Commit();
                package = this.LoadPackage(req.PackageId, context);
                return this.FillSimplePackageRequestResponse(package);
            }
        }

        /// <summary>
        /// Replaces the working copy of a package the user has checked out.
        /// </summary>
        public SimplePackageRequestResponse UpdatePackageTemp(PackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                this.UpdatePackageTemp(req, context);
                context.Commit();
                return this.FillSimplePackageRequestResponse(this.LoadPackage(req.PackageId, context));
            }
        }

        public void UpdatePackageTemp(PackageRequestResponse req, DataAccessContext context)
        {
            var package = this.LoadCheckedOutPackage(req.PackageId, context);
            // The container and check-out fields sent by the client are ignored and overwritten
            // from the stored package.
            req.ContainerId = package.Container == null ? Guid.Empty : package.Container.Id;
            // The working copy keeps the package's check-out, which the item lists read from it.
            req.CheckOutBy = package.CheckoutBy.Id;
            req.CheckOutByName = NameOf(package.CheckoutBy);
            req.CheckOutDate = package.CheckoutDate;
            this.Packages.UpdatePackageTemp(req, context);
        }

        /// <summary>
        /// The working copy of the package; one made from its stored content when it has none.
        /// </summary>
        public PackageRequestResponse GetPackageTemp(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                return this.GetPackageTemp(req, context);
            }
        }

        public PackageRequestResponse GetPackageTemp(SimplePackageRequestResponse req, DataAccessContext context)
        {
            // A working copy made from stored content is returned, but not stored.
            return this.Packages.GetPackageTemp(req.PackageId, context) ?? this.ReadStoredWorkingCopy(this.LoadPackage(req.PackageId, context), context);
        }

        /// <summary>
        /// A working copy made from the stored content of the package; a version's is a
        /// TemplateVersionTempRequestResponse.
        /// </summary>
        private PackageRequestResponse ReadStoredWorkingCopy(PackageBase package, DataAccessContext context)
        {
            this.FillContent(package, context);
            // A version's copy must be a TemplateVersionTempRequestResponse, which undo-check-out
            // tests for.
            var workingCopy = package is TemplateVersion ? new TemplateVersionTempRequestResponse() : NewResponse(package);
            this.FillPackageRequestResponse(workingCopy, package);
            return workingCopy;
        }

        /// <summary>
        /// Refuses a package that the user has not checked out.
        /// </summary>
        public void ValidatePackageIsCheckedOutAndEditable(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                this.LoadCheckedOutPackage(packageId, context);
            }
        }

        private PackageBase LoadCheckedOutPackage(Guid packageId, DataAccessContext context)
        {
            var package = this.LoadPackage(packageId, context);
            // A package checked out by another user is refused with the same message as one not
            // checked out at all.
            if (package.CheckoutBy == null || package.CheckoutBy.Id != this.UserId)
                throw new FunctionalException(Resources.PackageMustBeCheckedOut);
            return package;
        }

        #endregion

        #region Update and delete

        public VoidResponse UpdatePackageOwnerInfo(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                // No check-out is required. An empty owner in the request makes the session user
                // the owner.
                var package = this.LoadPackage(req.PackageId, context);
                package.Owner = new User(req.Owner == Guid.Empty ? this.UserId : req.Owner);
                package.ModifiedBy = new User(this.UserId);
                this.Packages.UpdateOwnerInfo(package, context);
                this.Packages.WriteLogEntry(LogSource, "UpdateOwner", this.UserId, package.Id, null, null, req.Comment, context);
            }
            return new VoidResponse();
        }

        /// <summary>
        /// Deletes the package with everything under it; refused while someone else has it
        /// checked out.
        /// </summary>
        public VoidResponse DeletePackage(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                var package = this.LoadPackage(req.PackageId, context);
                // Only the root's check-out is tested; packages under it are dropped whatever
                // their state.
                if (package.CheckoutBy != null && package.CheckoutBy.Id != this.UserId)
                    throw new FunctionalException(Resources.PackageMustBeCheckedIn);
                this.DeleteTree(package.Id, context);
                this.Packages.WriteLogEntry(LogSource, "Delete", this.UserId, package.Id, null, null, req.Comment, context);
                context.Commit();
            }
            return new VoidResponse();
        }

        /// <summary>
        /// Children are dropped before their parent, depth first, so no package is dropped while
        /// packages under it remain.
        /// </summary>
        private void DeleteTree(Guid packageId, DataAccessContext context)
        {
            foreach (var childId in this.Packages.GetChildren(packageId, context))
                this.DeleteTree(childId, context);
            this.Packages.Drop(new Package(packageId), context);
        }

        #endregion

        #region Export and import

        /// <summary>
        /// The package with everything under it (only its children's own
        /// information when the request is not recursive), as the export file's message.
        /// </summary>
        public PackageMessage ExportPackage(ExportPackageRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // The log entry is written even though the export itself changes nothing.
                var message = ExportHelper.Transform(this.ReadTree(req.PackageId, req.Recursive, context));
                this.ExportItems(message, context);
                this.Packages.WriteLogEntry(LogSource, "Export", this.UserId, req.PackageId, null, null, null, context);
                return message;
            }
        }

        /// <summary>
        /// Creates a copy of an exported package, with new ids, in the container PackageId; gives
        /// the names of what it created.
        /// </summary>
        public List<string> ImportPackage(ImportPackageRequest req)
        {
            // A request without a package or with a blank name is refused before anything is
            // built.
            if (req.Package == null || string.IsNullOrWhiteSpace(req.Package.Name))
                throw new FunctionalException(Resources.PackageNameRequired);

            var created = new List<string>();
            // This copy manager must be shared by CopyTree and ImportItems, so that the items find
            // the copied package ids.
            var copyManager = new GuidCopyManager();
            // The tree is built with the ids of the export file; CopyTree gives it new ones below.
            var package = this.CreateNewTemplateVersionPackage(ExportHelper.Transform(req.Package), false, new GuidCopyManager());
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                var container = this.LoadPackage(req.PackageId, context);
                // A version cannot contain packages, so it cannot be an import target.
                if (container is TemplateVersion)
                    throw new FunctionalException(Resources.PackageImportNameError);
                this.Import(this.CopyTree(package, copyManager), container, created, context);
                this.ImportItems(req.Package, copyManager, context);
                // The log comment lists the created names, separated by ", ".
                this.Packages.WriteLogEntry(LogSource, "Import", this.UserId, container.Id, null, null, string.Join(", ", created), context);
                context.Commit();
            }
            return created;
        }

        private PackageBase CopyTree(PackageBase package, GuidCopyManager copyManager)
        {
            if (package is Template)
                return ((Template)package).Copy(copyManager);
            if (package is TemplateVersion)
                return ((TemplateVersion)package).Copy(copyManager);
            // A plain package is copied here with a new id and no container. Templates and
            // versions copy themselves, with their content.
            var copy = new Package(null, copyManager.GetCopiedId(package.Id, null), package.Name, package.Description);
            CopyItems(package, copy, copyManager);
            copy.Children = package.Children.ConvertAll(child => this.CopyTree(child, copyManager));
            return copy;
        }

        /// <summary>
        /// Each list must be non-null. CreateNewTemplateVersionPackage always sets them, at least
        /// to empty lists.
        /// </summary>
        private static void CopyItems(PackageBase source, PackageBase target, GuidCopyManager copyManager)
        {
            target.DataDomains = source.DataDomains.ConvertAll(d => d.Copy(copyManager));
            target.Data = source.Data.ConvertAll(d => d.Copy(copyManager));
            target.Roles = source.Roles.ConvertAll(r => r.Copy(copyManager));
            target.CustomForms = source.CustomForms.ConvertAll(f => f.Copy(copyManager));
            target.Parameters = source.Parameters.ConvertAll(p => p.Copy(copyManager));
        }

        /// <summary>
        /// Every imported package belongs to, and is created by, the session user, whatever the
        /// file says.
        /// </summary>
        private void Import(PackageBase package, PackageBase container, List<string> created, DataAccessContext context)
        {
            package.Owner = new User(this.UserId);
            package.CreatedBy = new User(this.UserId);
            package.ModifiedBy = new User(this.UserId);
            if (package is TemplateVersion)
            {
                var version = (TemplateVersion)package;
                // A version's template and its container are both the package it is imported into.
                version.Template = new Template(container.Id);
                version.Container = new Package(container.Id);
                DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(this.TenantId).UpdateAll(version, context);
            }
            else if (package is Template)
            {
                var template = (Template)package;
                template.Container = new Package(container.Id);
                DataAdapterFactory.Instance.GetTemplateDataAdapter(this.TenantId).UpdateAll(template, context);
                // Versions are stored after their template, so they can refer to it.
                foreach (var version in template.Versions)
                    this.Import(version, template, created, context);
            }
            else
            {
                package.Container = new Package(container.Id);
                this.Packages.UpdateAll(package, context);
                foreach (var child in package.Children)
                    this.Import(child, package, created, context);
            }
            // A name is added after those of everything under it, so the import target's direct
            // child comes last in the list.
            created.Add(package.Name);
        }

        #endregion

        #region Helpers of the present half

        private List<PackageOperation> GetCurrentValidations(bool includeValidations, bool distinct)
        {
            // Without includeValidations, or with no validations held, the result is an empty
            // list. Distinct uses the equality of PackageOperation.
            var validations = includeValidations && this._validations != null ? this._validations.ToList() : new List<PackageOperation>();
            return distinct ? validations.Distinct().ToList() : validations;
        }

        private static PackageRequestResponse NewResponse(PackageBase package)
        {
            // The response subtype follows the package subtype, so the template and version fields
            // below can be filled.
            if (package is TemplateVersion)
                return new TemplateVersionRequestResponse();
            if (package is Template)
                return new TemplateRequestResponse();
            return new PackageRequestResponse();
        }

        private SimplePackageRequestResponse FillSimplePackageRequestResponse(PackageBase package)
        {
            SimplePackageRequestResponse response;
            if (package is TemplateVersion)
                response = new SimpleTemplateVersionRequestResponse();
            else if (package is Template)
                response = new SimpleTemplateRequestResponse();
            else
                response = new SimplePackageRequestResponse();
            this.FillSimplePackageRequestResponse(response, package);
            return response;
        }

        /// <summary>
        /// Copies the package's own fields into the response.
        /// </summary>
        private void FillSimplePackageRequestResponse(SimplePackageRequestResponse response, PackageBase package)
        {
            response.PackageId = package.Id;
            response.PackageCorrelativeId = package.CorrelativeId;
            // A package without a container reports Guid.Empty.
            response.ContainerId = package.Container == null ? Guid.Empty : package.Container.Id;
            response.Name = package.Name;
            response.Description = package.Description;
            response.TimeCreated = package.TimeCreated;
            response.TimeLastModified = package.TimeLastModified;
            response.CheckOutDate = package.CheckoutDate;
            response.TempLastModified = package.TempLastModified;
            response.IsCheckOutCompatible = package.IsCheckoutCompatible;
            response.Owner = IdOf(package.Owner);
            response.OwnerName = NameOf(package.Owner);
            response.CreatedBy = IdOf(package.CreatedBy);
            response.CreatedByName = NameOf(package.CreatedBy);
            response.ModifiedBy = IdOf(package.ModifiedBy);
            response.ModifiedByName = NameOf(package.ModifiedBy);
            response.CheckOutBy = IdOf(package.CheckoutBy);
            response.CheckOutByName = NameOf(package.CheckoutBy);

            var template = package as Template;
            // Template and version fields are written only when both the package and the response
            // are of the matching subtype.
            if (template != null && response is SimpleTemplateRequestResponse)
            {
                ((SimpleTemplateRequestResponse)response).ProductionVersionId = template.ProductionVersionId;
                ((SimpleTemplateRequestResponse)response).NotifyErrorFlows = template.NotifyErrorFlows;
            }
            var version = package as TemplateVersion;
            if (version != null && response is SimpleTemplateVersionRequestResponse)
            {
                ((SimpleTemplateVersionRequestResponse)response).IsDraft = version.IsDraft;
                ((SimpleTemplateVersionRequestResponse)response).AllowStartAsGuest = version.AllowStartAsGuest;
            }
        }

        private static Guid IdOf(User user)
        {
            return user == null ? Guid.Empty : user.Id;
        }

        private static string NameOf(User user)
        {
            return user == null ? null : user.Name;
        }

        /// <summary>
        /// Copies the package's fields and items, and a template's stages or a version's graph,
        /// into the response.
        /// </summary>
        private void FillPackageRequestResponse(PackageRequestResponse response, PackageBase package)
        {
            this.FillSimplePackageRequestResponse(response, package);
            response.TemplateData = ToDataMessage(package.Data);
            response.TemplateRoles = ToRoleMessage(package.Roles);
            response.DataDomains = ToDomainMessage(package.DataDomains);
            response.CustomForms = ToCustomFormMessage(package.CustomForms);
            response.TemplateParameters = package.Parameters.ConvertAll(ToParameterMessage);

            var template = package as Template;
            var templateResponse = response as TemplateRequestResponse;
            if (template != null && templateResponse != null)
            {
                templateResponse.ProductionVersionId = template.ProductionVersionId;
                templateResponse.NotifyErrorFlows = template.NotifyErrorFlows;
                templateResponse.IsBpmn = template.IsBpmn;
                templateResponse.IsAIGenerated = template.IsAIGenerated;
                templateResponse.StageCalendarId = template.StageCalendarId;
                templateResponse.Stages = template.Stages.ConvertAll(s => new TemplateStageMessage { Id = s.Id, Name = s.Name, Description = s.Description, Order = s.Order, Duration = s.Duration, ExpectedTime = s.ExpectedTime, MaximumTime = s.MaximumTime });
            }
            var version = package as TemplateVersion;
            var versionResponse = response as TemplateVersionRequestResponse;
            if (version != null && versionResponse != null)
            {
                versionResponse.IsDraft = version.IsDraft;
                versionResponse.IsBpmn = version.IsBpmn;
                versionResponse.IsAIGenerated = version.IsAIGenerated;
                versionResponse.AllowStartAsGuest = version.AllowStartAsGuest;
                versionResponse.FlowFormConfig = Fennorix.DataLayer.Templates.TemplateVersionDataAdapters.TemplateVersionDataAdapter.ToMessage(version.FlowFormConfiguration);
                versionResponse.FlowEditFormConfig = Fennorix.DataLayer.Templates.TemplateVersionDataAdapters.TemplateVersionDataAdapter.ToMessage(version.FlowEditFormConfiguration);
                versionResponse.Steps = version.Steps.ConvertAll(ToStepMessage);
                versionResponse.Connections = version.Connections.ConvertAll(ToConnectionMessage);
                // A null graph stays null, instead of becoming an empty document.
                versionResponse.GraphicConfigurationXml = version.GraphicConfiguration == null ? null : SerializationUtility.ToDocument(version.GraphicConfiguration);
                versionResponse.GraphicXml = version.GraphXml == null ? null : SerializationUtility.ToDocument(version.GraphXml);
            }
        }

        private PackageRequestResponse CreateVersionRequestResponse(TemplateVersion version)
        {
            var response = new TemplateVersionRequestResponse();
            this.FillPackageRequestResponse(response, version);
            return response;
        }

        /// <summary>
        /// Stores the custom forms of a new version.
        /// </summary>
        private void CreateForms(TemplateVersion version, DataAccessContext context)
        {
            // Nothing is written for a version without custom forms.
            if (version.CustomForms.Count > 0)
                this.Packages.UpdateItems(version, context);
        }

        /// <summary>
        /// The scope of a form as the scope XML the version stores.
        /// </summary>
        private string ConvertCustomEntityList(ScopeMessage scope)
        {
            // A null scope stores null, not an empty scope.
            return scope == null ? null : SerializationUtility.ObjectToXmlString(scope);
        }

        /// <summary>
        /// Builds the domain objects of a package message tree (a version, a template with its
        /// versions, or a package with what is under it). With useCopyManager, every id is
        /// replaced by the one copyManager gives it.
        /// </summary>
        private PackageBase CreateNewTemplateVersionPackage(PackageRequestResponse response, bool useCopyManager, GuidCopyManager copyManager)
        {
            PackageBase package;
            var versionResponse = response as TemplateVersionRequestResponse;
            var templateResponse = response as TemplateRequestResponse;
            // A version is created with the container id of the message as its template.
            if (versionResponse != null)
            {
                var version = new TemplateVersion(versionResponse.ContainerId, versionResponse.PackageId)
                {
                    IsDraft = versionResponse.IsDraft,
                    IsBpmn = versionResponse.IsBpmn,
                    IsAIGenerated = versionResponse.IsAIGenerated,
                    AllowStartAsGuest = versionResponse.AllowStartAsGuest,
                    FlowFormConfiguration = this.ConvertToFormConfiguration(versionResponse.FlowFormConfig),
                    FlowEditFormConfiguration = this.ConvertToFormConfiguration(versionResponse.FlowEditFormConfig),
                };
                version.Steps = (versionResponse.Steps ?? new List<TemplateStepMessage>()).ConvertAll(ToStep);
                version.Connections = (versionResponse.Connections ?? new List<TemplateStepConnectionMessage>()).ConvertAll(ToConnection);
                version.GraphicConfiguration = FromDocument(versionResponse.GraphicConfigurationXml);
                version.GraphXml = FromDocument(versionResponse.GraphicXml);
                package = version;
            }
            else if (templateResponse != null)
            {
                var template = new Template(templateResponse.PackageId)
                {
                    ProductionVersionId = templateResponse.ProductionVersionId,
                    NotifyErrorFlows = templateResponse.NotifyErrorFlows,
                    IsBpmn = templateResponse.IsBpmn,
                    IsAIGenerated = templateResponse.IsAIGenerated,
                    StageCalendarId = templateResponse.StageCalendarId,
                };
                // A null list of stages gives a template without stages.
                template.Stages = (templateResponse.Stages ?? new List<TemplateStageMessage>())
                    .ConvertAll(s => new TemplateStage { Id = s.Id, Name = s.Name, Description = s.Description, Order = s.Order, Duration = s.Duration, ExpectedTime = s.ExpectedTime, MaximumTime = s.MaximumTime });
                // Only version sub-items become versions of a template; any other sub-item of a
                // template is ignored.
                foreach (var sub in (response.SubItems ?? new List<PackageRequestResponse>()).OfType<TemplateVersionRequestResponse>())
                {
                    // Sub-items are always built without copying, so the copy below covers the
                    // whole tree once.
                    var version = (TemplateVersion)this.CreateNewTemplateVersionPackage(sub, false, copyManager);
                    version.Template = template;
                    template.Versions.Add(version);
                }
                package = template;
            }
            else
            {
                package = new Package(response.PackageId);
                // Under a plain package, every kind of sub-item is built, recursively.
                foreach (var sub in response.SubItems ?? new List<PackageRequestResponse>())
                    package.Children.Add(this.CreateNewTemplateVersionPackage(sub, false, copyManager));
            }
            package.Name = response.Name;
            package.Description = response.Description;
            package.Data = FromDataMessage(response.TemplateData);
            package.Roles = FromRoleMessage(response.TemplateRoles);
            package.DataDomains = FromDomainMessage(response.DataDomains);
            package.CustomForms = FromCustomFormMessage(response.CustomForms);
            package.Parameters = (response.TemplateParameters ?? new List<TemplateParameterMessage>()).ConvertAll(ToParameter);

            if (!useCopyManager)
                return package;
            return this.CopyTree(package, copyManager);
        }

        #endregion

        #region Item conversions

        /// <summary>
        /// Gives the data, roles, domains and custom forms of a working copy to the package, each
        /// data with its domain where the working copy declares it. The package's lists are filled
        /// in place, so a caller holding one of them sees the working copy's items.
        /// </summary>
        public static void FillPackageDataDomainsAndRoles(PackageBase package, PackageRequestResponse packageTemp)
        {
            // Parameters are not taken from the working copy, and custom forms get no container
            // id.
            Replace(package.Data, FromDataMessage(packageTemp.TemplateData));
            Replace(package.Roles, FromRoleMessage(packageTemp.TemplateRoles));
            Replace(package.DataDomains, FromDomainMessage(packageTemp.DataDomains));
            Replace(package.CustomForms, FromCustomFormMessage(packageTemp.CustomForms));
            package.Data.ForEach(d => d.ContainerId = package.Id);
            package.Roles.ForEach(r => r.ContainerId = package.Id);
            package.DataDomains.ForEach(d => d.ContainerId = package.Id);
            package.Data.ForEach(d => d.DataDomain = package.DataDomains.FirstOrDefault(domain => domain.Id == d.DomainId) ?? new DataDomain(d.DomainId));
        }

        /// <summary>
        /// The list is kept and refilled, so references to it held elsewhere stay valid.
        /// </summary>
        private static void Replace<T>(List<T> items, List<T> replacement)
        {
            items.Clear();
            items.AddRange(replacement);
        }

        private static string Text(DataRow row, string column)
        {
            // A missing column and a DBNull value both give null.
            return row.Table.Columns.Contains(column) && !row.IsNull(column) ? Convert.ToString(row[column]) : null;
        }

        private static T Value<T>(DataRow row, string column, T defaultValue)
        {
            // A missing column or DBNull gives the default. A value ChangeType cannot convert
            // throws.
            return row.Table.Columns.Contains(column) && !row.IsNull(column) ? (T)Convert.ChangeType(row[column], typeof(T)) : defaultValue;
        }

        private static Guid GuidOf(DataRow row, string column)
        {
            Guid id;
            // Text that is not a Guid, or that is missing, gives Guid.Empty.
            return Guid.TryParse(Text(row, column), out id) ? id : Guid.Empty;
        }

        private static object TextOf(Guid id)
        {
            // Guid.Empty is stored as DBNull, and GuidOf reads DBNull back as Guid.Empty.
            return id == Guid.Empty ? (object)DBNull.Value : id.ToString();
        }

        private static object OrNull(object value)
        {
            return value ?? DBNull.Value;
        }

        internal static TemplateDataMessage ToDataMessage(IEnumerable<TemplateData> data)
        {
            var message = new TemplateDataMessage();
            foreach (var item in data)
            {
                // The values must follow the table's column order. The last column is always left
                // DBNull.
                message.TemplateData.Rows.Add(item.Id.ToString(), item.IsArray, item.Name, OrNull(item.Description), OrNull(item.DefaultValue), TextOf(item.DomainId),
                    OrNull(item.GroupName), OrNull(item.LineBlock), OrNull(item.Label), item.TabOrder, OrNull(item.ToolTip), OrNull(item.Format), DBNull.Value);
            }
            return message;
        }

        private static List<TemplateData> FromDataMessage(TemplateDataMessage message)
        {
            if (message == null)
                return new List<TemplateData>();
            // Deleted rows are skipped, because reading their values would throw
            // DeletedRowInaccessibleException.
            return message.TemplateData.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => new TemplateData(GuidOf(r, "Id"))
            {
                Name = Text(r, "Name"),
                Description = Text(r, "Description"),
                IsArray = Value(r, "IsArray", false),
                DefaultValue = Text(r, "DefaultValue"),
                DomainId = GuidOf(r, "DomainId"),
                GroupName = Text(r, "GroupName"),
                LineBlock = Text(r, "LineBlock"),
                Label = Text(r, "Label"),
                TabOrder = Value(r, "TabOrder", (short)0),
                ToolTip = Text(r, "ToolTip"),
                Format = Text(r, "Format"),
            }).ToList();
        }

        internal static TemplateRoleMessage ToRoleMessage(IEnumerable<TemplateRole> roles)
        {
            var message = new TemplateRoleMessage();
            foreach (var role in roles)
            {
                var row = message.TemplateRole.Rows.Add(role.Id.ToString(), role.IsSystem, role.IsMultiUser, role.RestrictsMemberSelection, OrNull(role.Rule), role.Name,
                    OrNull(role.Description), OrNull(role.Label), role.TabOrder, OrNull(role.ToolTip));
                foreach (var member in role.Members)
                {
                    var memberRow = message.TemplateRoleMember.NewRow();
                    memberRow["Id"] = member.Id.ToString();
                    memberRow["Type"] = member.Type;
                    memberRow["Name"] = OrNull(member.Name);
                    // Members point to their role by the role's id text, and FromRoleMessage
                    // matches on that same text.
                    memberRow["TemplateRoleId"] = row["Id"];
                    message.TemplateRoleMember.Rows.Add(memberRow);
                }
            }
            return message;
        }

        private static List<TemplateRole> FromRoleMessage(TemplateRoleMessage message)
        {
            if (message == null)
                return new List<TemplateRole>();
            return message.TemplateRole.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => new TemplateRole(GuidOf(r, "Id"))
            {
                Name = Text(r, "Name"),
                Description = Text(r, "Description"),
                IsSystem = Value(r, "IsSystem", false),
                IsMultiUser = Value(r, "IsMultiUser", false),
                RestrictsMemberSelection = Value(r, "RestrictsMemberSelection", false),
                Rule = Text(r, "Rule"),
                Label = Text(r, "Label"),
                TabOrder = Value(r, "TabOrder", (short)0),
                ToolTip = Text(r, "ToolTip"),
                Members = message.TemplateRoleMember.Rows.Cast<DataRow>()
                    .Where(m => m.RowState != DataRowState.Deleted && Text(m, "TemplateRoleId") == Text(r, "Id"))
                    .Select(m => new TemplateRoleMember { Id = GuidOf(m, "Id"), Type = Text(m, "Type"), Name = Text(m, "Name") }).ToList(),
            }).ToList();
        }

        internal static DataDomainMessage ToDomainMessage(IEnumerable<DataDomain> domains)
        {
            var message = new DataDomainMessage();
            // The domains are the first table of the message.
            DataTable table = message.Tables[0];
            foreach (var domain in domains)
            {
                var row = table.NewRow();
                row["DomainId"] = domain.Id.ToString();
                row["DataType"] = OrNull(domain.DataTypeName);
                row["DomainType"] = OrNull(domain.DomainType);
                row["MinValue"] = OrNull(domain.MinValue);
                row["MaxValue"] = OrNull(domain.MaxValue);
                row["DataSourceType"] = OrNull(domain.DataSourceType);
                row["MaxLength"] = OrNull(domain.MaxLength);
                row["RequiresDataDescription"] = domain.RequiresDataDescription;
                row["ConfigurationXml"] = OrNull(domain.Configuration);
                row["DataSourceConfigurationXml"] = OrNull(domain.DataSourceConfigurationXml);
                row["Name"] = domain.Name;
                row["Description"] = OrNull(domain.Description);
                table.Rows.Add(row);
            }
            return message;
        }

        private static List<DataDomain> FromDomainMessage(DataDomainMessage message)
        {
            if (message == null)
                return new List<DataDomain>();
            return message.Tables[0].Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => new DataDomain(GuidOf(r, "DomainId"))
            {
                Name = Text(r, "Name"),
                Description = Text(r, "Description"),
                DataTypeName = Text(r, "DataType"),
                DomainType = Text(r, "DomainType"),
                MinValue = r.IsNull("MinValue") ? (decimal?)null : Convert.ToDecimal(r["MinValue"]),
                MaxValue = r.IsNull("MaxValue") ? (decimal?)null : Convert.ToDecimal(r["MaxValue"]),
                MaxLength = r.IsNull("MaxLength") ? (int?)null : Convert.ToInt32(r["MaxLength"]),
                RequiresDataDescription = Value(r, "RequiresDataDescription", false),
                DataSourceType = Text(r, "DataSourceType"),
                Configuration = Text(r, "ConfigurationXml"),
                DataSourceConfigurationXml = Text(r, "DataSourceConfigurationXml"),
            }).ToList();
        }

        internal static CustomFormMessage ToCustomFormMessage(IEnumerable<CustomForm> forms)
        {
            var message = new CustomFormMessage();
            DataTable table = message.Tables[0];
            foreach (var form in forms)
            {
                // Values follow the table's column order; a form without a designer configuration
                // stores DBNull as its designer id.
                table.Rows.Add(form.Id.ToString(), form.Name, OrNull(form.Description),
                    form.FromDesignerConfiguration == null ? (object)DBNull.Value : form.FromDesignerConfiguration.Id.ToString());
            }
            return message;
        }

        private static List<CustomForm> FromCustomFormMessage(CustomFormMessage message)
        {
            if (message == null)
                return new List<CustomForm>();
            return message.Tables[0].Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => new CustomForm(GuidOf(r, "Id"))
            {
                Name = Text(r, "Name"),
                Description = Text(r, "Description"),
                FromDesignerConfiguration = GuidOf(r, "FromDesignerId") == Guid.Empty ? null : new FromDesignerConfiguration(GuidOf(r, "FromDesignerId")),
            }).ToList();
        }

        internal static TemplateParameterMessage ToParameterMessage(TemplateParameter parameter)
        {
            return new TemplateParameterMessage { Id = parameter.Id, Name = parameter.Name, ParameterType = parameter.ParameterType, Value = parameter.Value };
        }

        private static TemplateParameter ToParameter(TemplateParameterMessage message)
        {
            return new TemplateParameter { Id = message.Id, Name = message.Name, ParameterType = message.ParameterType, Value = message.Value };
        }

        private static TemplateStepMessage ToStepMessage(TemplateStep step)
        {
            return new TemplateStepMessage
            {
                Id = step.Id,
                Name = step.Name,
                Description = step.Description,
                TemplateStepClassId = step.TemplateStepClassId,
                ParentTemplateStepId = step.ParentStepId == Guid.Empty ? (Guid?)null : step.ParentStepId,
                CustomFormId = step.CustomFormId,
                ConfigurationXml = SerializationUtility.ToDocument(step.Configuration),
                GraphicConfigurationXml = SerializationUtility.ToDocument(step.GraphicConfiguration),
                ResponsesXml = SerializationUtility.ToDocument(step.Responses),
                Scope = string.IsNullOrEmpty(step.Scope) ? null : SerializationUtility.XmlToObject<ScopeMessage>(step.Scope),
                StageId = step.StageId,
                ReferencedWorkletId = step.ReferencedWorkletId,
                SendsNotifications = step.SendsNotifications,
                AddresseeRoles = new List<Guid>(step.AddresseeRoles),
            };
        }

        private static TemplateStep ToStep(TemplateStepMessage message)
        {
            return new TemplateStep
            {
                Id = message.Id,
                Name = message.Name,
                Description = message.Description,
                TemplateStepClassId = message.TemplateStepClassId,
                ParentStepId = message.ParentTemplateStepId ?? Guid.Empty,
                CustomFormId = message.CustomFormId,
                Configuration = FromDocument(message.ConfigurationXml),
                GraphicConfiguration = FromDocument(message.GraphicConfigurationXml),
                Responses = FromDocument(message.ResponsesXml),
                Scope = message.Scope == null ? null : SerializationUtility.ObjectToXmlString(message.Scope),
                StageId = message.StageId,
                ReferencedWorkletId = message.ReferencedWorkletId,
                SendsNotifications = message.SendsNotifications,
                AddresseeRoles = new List<Guid>(message.AddresseeRoles ?? new List<Guid>()),
            };
        }

        private static TemplateStepConnectionMessage ToConnectionMessage(TemplateStepConnection connection)
        {
            return new TemplateStepConnectionMessage
            {
                Id = connection.Id,
                Name = connection.Name,
                FromTemplateStepId = connection.FromTemplateStepId,
                FromTemplateStepConnectorId = connection.FromTemplateStepConnectorId,
                ToTemplateStepId = connection.ToTemplateStepId,
                ToTemplateStepConnectorId = connection.ToTemplateStepConnectorId,
                IsDefault = connection.IsDefault,
                IsError = connection.IsError,
                IsTimeOut = connection.IsTimeOut,
                IsAssociation = connection.IsAssociation,
                GraphicConfigurationXml = connection.GraphicConfigurationXml,
            };
        }

        private static TemplateStepConnection ToConnection(TemplateStepConnectionMessage message)
        {
            return new TemplateStepConnection
            {
                Id = message.Id,
                Name = message.Name,
                FromTemplateStepId = message.FromTemplateStepId,
                FromTemplateStepConnectorId = message.FromTemplateStepConnectorId,
                ToTemplateStepId = message.ToTemplateStepId,
                ToTemplateStepConnectorId = message.ToTemplateStepConnectorId,
                IsDefault = message.IsDefault,
                IsError = message.IsError,
                IsTimeOut = message.IsTimeOut,
                IsAssociation = message.IsAssociation,
                GraphicConfigurationXml = message.GraphicConfigurationXml,
            };
        }

        private static string FromDocument(XmlDocument document)
        {
            // A missing document and one without a root element both give null.
            return document == null || document.DocumentElement == null ? null : document.OuterXml;
        }

        #endregion
    }
}
