/*
 * Maps package operations onto PackageAction. These cover the version graph, create, update,
 * delete, check-out, undo and check-in, temporary saves, import and export, the log, per-kind item
 * lists, searches and branch queries. Each method makes one call on an action freshly built from
 * ActionId and returns its result unchanged. Some methods forward the whole request, while others
 * extract PackageId first, so for those the action sees nothing else from the request.
 */
using System;
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Fennorix.Export.Messages.Templates;
using TemplateStepMessage = Fennorix.BusinessLayer.Messages.Templates.TemplateStepMessage;
using Qframework.BackEnd.Messages;    
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class PackageActionGateway : BaseGateway
    {
        /// <summary>
        /// A new PackageAction is created from ActionId each time this is read, so no action state
        /// carries over from one gateway call to the next.
        /// </summary>
        PackageAction PackageAction { get { return new PackageAction(ActionId); } }

        public TemplateVersionRequestResponse GetTemplateVersionGraphInfo(SimpleTemplateVersionRequestResponse req)
        {
            return PackageAction.GetTemplateVersionGraphInfo(req);
        }

        public SimplePackageRequestResponse UpdatePackage(SimplePackageRequestResponse req)
        {
            return PackageAction.UpdatePackage(req);
        }

        public VoidResponse UpdatePackageOwnerInfo(SimplePackageRequestResponse req)
        {
            return PackageAction.UpdatePackageOwnerInfo(req);
        }

        public VoidResponse DeletePackage(SimplePackageRequestResponse req)
        {
            return PackageAction.DeletePackage(req);
        }

        /// <summary>
        /// Only PackageId is forwarded. The same holds for GetPackageBasicInfo, GetPackageLog,
        /// GetPackage and GetTemplateRolesWholeBranch.
        /// </summary>
        public PackageRequestResponse GetPackageTree(SimplePackageRequestResponse req)
        {
            return PackageAction.GetPackageTreeByPackageId(req.PackageId);
        }

        public PackageRequestResponse GetPackageBasicInfo(SimplePackageRequestResponse req)
        {
            return PackageAction.GetPackageBasicInfoByPackageId(req.PackageId);
        }

        public PackageRequestResponse CreateNewPackage(NewPackageRequest req)
        {
            return PackageAction.CreateNewPackage(req);
        }

        /// <summary>
        /// Check-out and undo take only the simple package request and return the same type.
        /// CheckInPackage below takes the full PackageRequestResponse, so check-in carries the
        /// fuller package message.
        /// </summary>
        public SimplePackageRequestResponse CheckOutPackage(SimplePackageRequestResponse req)
        {
            return PackageAction.CheckOutPackage(req);
        }

        public SimplePackageRequestResponse UndoCheckOutPackage(SimplePackageRequestResponse req)
        {
            return PackageAction.UndoCheckOutPackage(req);
        }

        public SimplePackageRequestResponse CheckInPackage(PackageRequestResponse req)
        {
            return PackageAction.CheckInPackage(req);
        }

        /// <summary>
        /// UpdatePackageTemp sends a full package message, and GetPackageTemp below returns one for
        /// a simple request. Both forward their request to the action whole.
        /// </summary>
        public SimplePackageRequestResponse UpdatePackageTemp(PackageRequestResponse req)
        {
            return PackageAction.UpdatePackageTemp(req);
        }

        public PackageRequestResponse  GetPackageTemp(SimplePackageRequestResponse req)
        {
            return PackageAction.GetPackageTemp(req);
        }

        /// <summary>
        /// Returns the action's list of strings as is. No other method in this gateway returns a
        /// string list.
        /// </summary>
        public List<string> ImportPackage(ImportPackageRequest req)
        {
            return PackageAction.ImportPackage(req);
        }

        public PackageMessage ExportPackage(ExportPackageRequest req)
        {
            return PackageAction.ExportPackage(req);
        }

        public PackageLogResponse GetPackageLog(SimplePackageRequestResponse req)
        {
            return PackageAction.GetPackageLogById(req.PackageId);
        }

        public TemplateRequestResponse GetTemplateStages(SimpleTemplateRequestResponse req)
        {
            return PackageAction.GetTemplateStages(req);
        }

        public PackageRequestResponse GetTemplateData(SimplePackageRequestResponse req)
        {
            return PackageAction.GetTemplateData(req);
        }

        public PackageRequestResponse GetTemplateRoles(SimplePackageRequestResponse req)
        {
            return PackageAction.GetTemplateRoles(req);
        }

        /// <summary>
        /// These per-kind getters return a PackageRequestResponse from PackageAction. The dedicated
        /// gateways, such as DataDomainActionGateway, return their own message types for the same
        /// kinds.
        /// </summary>
        public PackageRequestResponse GetDataDomains(SimplePackageRequestResponse req)
        {
            return PackageAction.GetDataDomains(req);
        }

        public PackageRequestResponse GetCustomForms(SimplePackageRequestResponse req)
        {
            return PackageAction.GetCustomForms(req);
        }

        public PackageRequestResponse GetTemplateEventHandlers(SimplePackageRequestResponse req)
        {
            return PackageAction.GetTemplateEventHandlers(req);
        }

        public PackageRequestResponse GetTemplateIntegrations(SimplePackageRequestResponse req)
        {
            return PackageAction.GetTemplateIntegrations(req);
        }

        public PackageRequestResponse GetTemplateWorklets(SimplePackageRequestResponse req)
        {
            return PackageAction.GetTemplateWorklets(req);
        }

        public List<SearchPackageItemResponse> SearchPackageItem(SearchPackageItemRequest req)
        {
            return PackageAction.SearchPackageItem(req);
        }

        /// <summary>
        /// Same search as SearchPackageItem, but narrowed by the item types carried in its own
        /// request message, which is forwarded whole.
        /// </summary>
        public List<SearchPackageItemResponse> SearchPackageItemByItemTypes(
            SearchPackageItemByItemTypesRequest req)
        {
            return PackageAction.SearchPackageItemByItemTypes(req);
        }

        public PackageRequestResponse GetPackage(SimplePackageRequestResponse req)
        {
            return PackageAction.GetPackageById(req.PackageId);
        }

        /// <summary>
        /// Unlike every other method here, it takes the package id as a bare Guid rather than
        /// inside a request message, and it returns the action's list of Guids.
        /// </summary>
        public List<Guid> GetPackageBranch(Guid packageId)
        {
            return PackageAction.GetPackageBranch(packageId);
        }

        /// <summary>
        /// Forwards the whole PackageDataRequest, while the roles counterpart below passes only
        /// PackageId.
        /// </summary>
        public TemplateDataMessage GetTemplateDataWholeBranch(PackageDataRequest req)
        {
            return PackageAction.GetTemplateDataWholeBranch(req);
        }

        public TemplateRoleMessage GetTemplateRolesWholeBranch(SimplePackageRequestResponse req)
        {
            return PackageAction.GetTemplateRolesWholeBranchByPackageId(req.PackageId);
        }

        public TemplateStepMessage GetTemplateStep(TemplateStepRequest req)
        {
            return PackageAction.GetTemplateStep(req);
        }
}
}
