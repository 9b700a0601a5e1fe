/*
 * Serves the organization tree screens over HTTP. Each action checks or authorizes its input,
 * hands the work to NodeActions, GARVAVIKSecurityActions or BackendActions, and returns either a
 * JSON envelope from SerializeOkJson/SerializeErrorJson or a partial view rendered from the shared
 * Organization.cshtml. Validation problems are collected into string lists and returned as error
 * JSON before any write is attempted. Saves run in two stages: the main configuration is written
 * first, and security permissions are updated afterwards only when ManageSecurity is allowed; a
 * failure in that second stage still returns OK JSON, with a warning. Several actions start
 * independent async calls before awaiting any of them, so the calls overlap.
 */
namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Mvc;

    using Fennorix.GARVAVIK.Mvc.Models;
    using Fennorix.GARVAVIK.Mvc.Models.Members;
    using Fennorix.GARVAVIK.Mvc.Models.OrganizationTree;
    using Fennorix.GARVAVIK.Mvc.Site.Handlers;
    using Fennorix.GARVAVIK.Mvc.Site.Properties;
    using Fennorix.GARVAVIK.Mvc.Site.ViewModels;

    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Models;
using Qframework.Common;
using Fennorix.Common;
using Qframework.Common.Exceptions;


    /// <summary>
    /// Every action here carries JsonErrorHandler(false) except Export and
    /// ShowOrganizationNodeProperties, which return a file and a view.
    /// </summary>
    public class OrganizationNodeController : GARVAVIKController
    {
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetOrganizationTree()
        {
            // With no node id, the whole tree is fetched and serialized as it is.
            var node = await this.NodeActions.GetOrganizationNodeTree();
            return this.Content(this.SerializeOkJson(node), MimeTypes.ApplicationJson);
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetOrganizationNodeTree(Guid nodeId)
        {
            try
            {
                // Fetches the subtree rooted at nodeId; an unknown id surfaces from NodeActions as
                // ObjectNotFoundException.
                var node = await this.NodeActions.GetOrganizationNodeTree(nodeId, true);
                return this.Content(this.SerializeOkJson(node), MimeTypes.ApplicationJson);
            }
            catch (ObjectNotFoundException e)
            {
                // Only the not-found case is caught here, and its error payload carries an extra
                // InvalidNodeId flag; any other exception passes through uncaught.
                return this.Content(this.SerializeErrorJson(e.Message, new { InvalidNodeId = true }), MimeTypes.ApplicationJson);
            }
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetMembers(Guid nodeId)
        {
            // Both tasks are started before either is awaited, so the permission check and the
            // member lookup run concurrently; only Read and Edit are asked for.
            var allowedOperations = this.GARVAVIKSecurityActions.AllowedOperations(nodeId, new List<OrganizationNodeOperation> { OrganizationNodeOperation.Read, OrganizationNodeOperation.Edit });
            var members = this.NodeActions.GetOrganizationNodeMembers(nodeId);

            var data = new Dictionary<string, object>();
            data.Add("members", await members);
            // The allowUpdate and allowDelete flags are both read from the Edit entry of the same
            // awaited result.
            data.Add("allowUpdate", (await allowedOperations)[OrganizationNodeOperation.Edit]);
            data.Add("allowDelete", (await allowedOperations)[OrganizationNodeOperation.Edit]);

            return this.Content(this.SerializeOkJson(data), MimeTypes.ApplicationJson);
        }

        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ContentResult> EnableNode(Guid nodeId)
        {
            // The node is only enabled here; success is reported as OK JSON with no data.
            await this.NodeActions.EnableNode(nodeId);
            return this.Content(this.SerializeOkJson(), MimeTypes.ApplicationJson);
        }

        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ContentResult> DisableNode(Guid nodeId)
        {
            await this.NodeActions.DisableNode(nodeId);
            return this.Content(this.SerializeOkJson(), MimeTypes.ApplicationJson);
        }

        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> DeleteOrganizationNode(Guid nodeId)
        {
            await this.NodeActions.DeleteOrganizationNode(nodeId);
            return this.Content(this.SerializeOkJson(), MimeTypes.ApplicationJson);
        }

        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        public async Task<ContentResult> Create(Guid parentId, string name)
        {
            // ValidateInput(false) lets names containing markup-like characters pass ASP.NET
            // request validation, and whatever Create returns is sent back to the caller.
            var result = await this.NodeActions.Create(parentId, name);
            return this.Content(this.SerializeOkJson(result), MimeTypes.ApplicationJson);
        }

        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ContentResult> Import()
        {
            // Import reads the multipart upload straight from the request instead of from bound
            // parameters.
            var request = this.HttpContext.Request;
            // When no file is uploaded, the action falls through and returns OK with this empty
            // list.
            var importedNodes = new List<string>();

            if (request.Files != null && request.Files.Count > 0)
            {
                // Only the first uploaded file is considered; any others are ignored.
                var uploadedFile = request.Files[0];
                if (this.IsSupportedFile(uploadedFile.FileName))
                {
                    // Both flags must equal bool.TrueString ("True") exactly under case-sensitive
                    // string equality, so "true" or a missing field gives false.
                    var overrideCurrent = request.Form["overrideCurrent"] == bool.TrueString;
                    var deleteCurrentElements = request.Form["deleteCurrentElements"] == bool.TrueString;
                    // Guid.Parse throws if the parentId form field is missing or malformed, so no
                    // import is attempted in that case.
                    importedNodes = await NodeActions.Import(Guid.Parse(request.Form["parentId"]), uploadedFile.InputStream, uploadedFile.FileName, overrideCurrent, deleteCurrentElements);
                }
                else
                {
                    // A wrong extension becomes a plain exception, left for the error handling
                    // outside this method.
                    throw new Exception(Resources.InvalidFileExtension);
                }
            }

            return this.Content(this.SerializeOkJson(importedNodes), MimeTypes.ApplicationJson);
        }

        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ContentResult> Move(Guid nodeId, Guid destinationNodeId)
        {
            // Validate fields
            var errors = new List<string>();
            // Example: nodeId empty and destination set gives one error; both ids equal and
            // non-empty gives InvalidDestinationNode; both empty gives two errors.
            if (nodeId == Guid.Empty)
            {
                errors.Add(Qframework.Web.Mvc.Properties.Resources.InvalidConfiguration);
            }

            if (destinationNodeId == Guid.Empty || (nodeId != Guid.Empty && destinationNodeId == nodeId))
            {
                errors.Add(Resources.InvalidDestinationNode);
            }

            if (errors.Count > 0)
            {
                // Errors are returned with an empty message and the list as payload, and Move is
                // never called.
                return this.Content(this.SerializeErrorJson(string.Empty, errors), MimeTypes.ApplicationJson);
            }

            await this.NodeActions.Move(nodeId, destinationNodeId);

            return this.Content(this.SerializeOkJson(), MimeTypes.ApplicationJson);
        }

        [JsonErrorHandler(false)]       //Rename node
        [HttpPost]
        [ValidateInput(false)]
        public async Task<ContentResult> Rename(Guid nodeId, string newName)
        {
            await this.NodeActions.Rename(nodeId, newName);
            return this.Content(this.SerializeOkJson(), MimeTypes.ApplicationJson);
        }

        [HttpGet]
        public async Task<FileContentResult> Export(Guid nodeId, string nodeName, bool gZipCompress)
        {
            // gZipCompress decides both what NodeActions produces and which MIME type and
            // extension the download gets.
            var exportedFile = await this.NodeActions.Export(nodeId, gZipCompress);
            // Dots in the node name become underscores, e.g. "Sales.v2" becomes "Sales_v2", before
            // the export extension is appended.
            var secureNodeName = this.GetSecureFileName(nodeName);
            if (gZipCompress)
            {
                return File(exportedFile, FileNames.MimeTypeExport, secureNodeName + FileNames.ExportExtension);
            }

            return File(exportedFile, FileNames.MimeTypeText, secureNodeName + FileNames.ExportExtensionNoBinary);
        }

        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        [HttpGet]
        public async Task<ActionResult> GetHistory(Guid nodeId, string nodeName)
        {
            // The node's history is wrapped with the caller-supplied nodeName; the name is not
            // looked up here.
            var history = await this.NodeActions.GetHistory(nodeId);

            var model = new NodeHistoryViewModel(history, nodeName);

            return this.PartialView("Views/OrganizationNode/Organization.cshtml", model);
        }

        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> SaveWorkQueueConfiguration(WorkQueueConfigurationModel workQueueConfiguration)
        {
            // Validation runs before any write, so an invalid model leaves stored data untouched.
            var errors = ValidateWorkQueueConfiguration(workQueueConfiguration);

            if (errors.Count > 0)
            {
                return this.Content(this.SerializeErrorJson(string.Empty, errors), MimeTypes.ApplicationJson);
            }

            // The queue configuration is persisted before permissions are checked, so it stays
            // saved even if the permission step below fails.
            await this.NodeActions.SaveWorkQueueConfiguration(workQueueConfiguration);

            // Without ManageSecurity, the SecurityRoles posted in the model are not applied.
            var updatePermissions = await this.GARVAVIKSecurityActions.IsOperationAllowed(workQueueConfiguration.NodeId, OrganizationNodeOperation.ManageSecurity);
            if (updatePermissions)
            {
                try
                {
                    await this.NodeActions.UpdateWorkQueuePermissions(workQueueConfiguration.NodeId, workQueueConfiguration.SecurityRoles);
                }
                catch (Exception)
                {
                    // ignore any possibile error on updating work queue permissions, it is not a critical part
                    var warningMessage = Resources.ErrorSavingSecuritySettingsButQueueConfigurationSaved;
                    // The save already succeeded, so the response is OK JSON with null data and a
                    // warning instead of an error.
                    return this.Content(this.SerializeOkJson(null,warningMessage), MimeTypes.ApplicationJson);
                }
            }
            return this.Content(this.SerializeOkJson(), MimeTypes.ApplicationJson);

            
        }

        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        [HttpGet]
        public async Task<ActionResult> GetWorkQueueConfiguration(Guid nodeId, string nodeName, PanelType panelType = PanelType.Primary, bool allowCollapse = true)
        {
            // The GET variant loads the stored configuration for nodeId before building the view
            // model.
            var workQueueModel = await this.NodeActions.GetWorkQueueConfiguration(nodeId);
            var workQueueViewModel = await this.GetWorkQueueConfigurationViewModel(workQueueModel, nodeName, panelType, allowCollapse);
            return this.PartialView("Views/OrganizationNode/Organization.cshtml", workQueueViewModel);
        }

        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> GetWorkQueueConfiguration(WorkQueueConfigurationModel workQueueModel, string nodeName, PanelType panelType = PanelType.Primary, bool allowCollapse = true)
        {
            // The POST variant renders the posted model as given, without reading the stored
            // configuration, and forces the panel to open expanded.
            var workQueueViewModel = await this.GetWorkQueueConfigurationViewModel(workQueueModel, nodeName, panelType, allowCollapse);
            workQueueViewModel.ShowExpanded = true;
            return this.PartialView("Views/OrganizationNode/Organization.cshtml", workQueueViewModel);
        }

        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ContentResult> EvaluateUserWorkMiteRexs(Guid nodeId, List<SecurityRoleModel> securityRoles)
        {
            // Evaluates the posted roles for nodeId and flattens the result into per-user
            // Visualize/Actuate/Sign flags.
            var result = await this.NodeActions.EvaluateUserWorkQueueOperations(nodeId, securityRoles);
            return this.Content(this.SerializeOkJson(this.GetViewableUserWorkQueueOperations(result)), MimeTypes.ApplicationJson);
        } 

        [HttpGet]
        public async Task<ActionResult> ShowOrganizationNodeProperties(Guid nodeId)
        {
            // Check rights
            var allowedOperations = this.GARVAVIKSecurityActions.AllowedOperations(nodeId, new List<OrganizationNodeOperation> { OrganizationNodeOperation.Edit, OrganizationNodeOperation.ManageSecurity });

            // Get properties
            var customPropertiesConfigTask = this.BackendActions.GetCustomPropertiesConfiguration();
            // The custom-properties and permissions tasks, along with the rights check above, are
            // started before the node itself is awaited, so all four lookups overlap.
            var permissionsTask = this.NodeActions.GetOrganizationNodePermissions(nodeId);
            var model = await this.NodeActions.GetOrganizationNode(nodeId);
            var customPropertiesConfig = await customPropertiesConfigTask;

            var permissions = await permissionsTask;
            // Awaiting the same rights task twice returns the same result; Edit and ManageSecurity
            // are each read from it.
            var allowEdit = (await allowedOperations)[OrganizationNodeOperation.Edit];
            var manageSecurity = (await allowedOperations)[OrganizationNodeOperation.ManageSecurity];

            var result = new OrganizationNodeViewModel(model, customPropertiesConfig, permissions, allowEdit, manageSecurity);

            return this.PartialView("Views/OrganizationNode/Organization.cshtml", result);
        }

        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> SaveOrganizationNodeConfiguration(OrganizationNodeModel nodeConfiguration, List<SecurityRoleModel> permissions)
        {
            // Validate fields
            var errors = this.ValidateConfiguration(nodeConfiguration);

            // Field validation happens before authorization, so an unauthorized caller with
            // invalid input receives the validation errors.
            if (errors.Count > 0)
            {
                return this.Content(this.SerializeErrorJson(string.Empty, errors), MimeTypes.ApplicationJson);
            }

            var operations = new List<OrganizationNodeOperation>();            
            operations.Add(OrganizationNodeOperation.ManageSecurity);
            operations.Add(OrganizationNodeOperation.Edit);

            // Edit is required to save at all; ManageSecurity only controls the permission step
            // after the save.
            var allowedOperations = await this.GARVAVIKSecurityActions.AllowedOperations(nodeConfiguration.NodeId, operations);
            if (allowedOperations[OrganizationNodeOperation.Edit] == false)
            {
                // The message is formatted with the friendly display name of the Edit operation,
                // taken from the shared resources.
                errors.Add(string.Format(Qframework.Web.Mvc.Properties.Resources.NotAuthorizedToPerformThisAction, Qframework.Common.GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.Edit, Fennorix.Common.Properties.Resources.ResourceManager)));
                return this.Content(this.SerializeErrorJson(string.Empty, errors), MimeTypes.ApplicationJson);
            }

            // The node is saved first; its returned value is what the OK responses below carry.
            var node = await this.NodeActions.SaveOrganizationNodeConfiguration(nodeConfiguration);

            if (allowedOperations[OrganizationNodeOperation.ManageSecurity] == true)
            {
                // save permissions
                try
                {
                    // Save WorkQueue permissions
                    var workQueuePermissions = nodeConfiguration.WorkQueueConfiguration != null ? nodeConfiguration.WorkQueueConfiguration.SecurityRoles : new List<SecurityRoleModel>();
                    // A null WorkQueueConfiguration sends an empty role list; the work-queue and
                    // node permission updates are both started before either is awaited.
                    var workQueuePermissionsTask = this.NodeActions.UpdateWorkQueuePermissions(nodeConfiguration.Id, workQueuePermissions);

                    // Save Node permissions
                    var nodePermissionsTask = this.NodeActions.UpdateOrganizationNodePermissions(nodeConfiguration.Id, permissions);
                    await workQueuePermissionsTask;
                    await nodePermissionsTask;
                }
                catch (Exception)
                {
                    // ignore any possibile error on updating permissions, it is not a critical part
                    var warningMessage = Resources.ErrorSavingSecuritySettingsButNodeConfigurationSaved;
                    // Permission failures are swallowed, and the saved node is returned together
                    // with a warning message.
                    return this.Content(this.SerializeOkJson(node, warningMessage), MimeTypes.ApplicationJson);
                }
            }

            return this.Content(this.SerializeOkJson(node), MimeTypes.ApplicationJson);
        }

        //////////////////////////////////////////////////////////////////////////
        // Private methods
        private List<UserWorkQueuePermissionViewModel> GetViewableUserWorkQueueOperations(List<UserOperationsModel> userOperations)
        {
            // Users are sorted by Name, and each flag tests whether the operation's enum name is
            // in the user's Operations, e.g. ["Visualize","Sign"] gives Visualize and Sign true
            // and Actuate false.
            var result = userOperations.OrderBy(o => o.Name).Select(uo =>
                new UserWorkQueuePermissionViewModel
                {
                    Name = uo.Name,
                    Visualize = uo.Operations.Contains(WorkQueueOperation.Visualize.ToString()),
                    Actuate = uo.Operations.Contains(WorkQueueOperation.Actuate.ToString()),
                    Sign = uo.Operations.Contains(WorkQueueOperation.Sign.ToString())
                });

            // ToList runs the deferred query once, producing the list that callers serialize or
            // pass on.
            return result.ToList();
        }

        private List<string> ValidateConfiguration(OrganizationNodeModel config)
        {
            var errors = new List<string>();

            // A null model yields exactly one error and skips every other check.
            if (config == null)
            {
                errors.Add(Qframework.Web.Mvc.Properties.Resources.InvalidConfiguration);
                return errors;
            }

            // Validate fields
            if (string.IsNullOrEmpty(config.Name))
            {
                errors.Add(string.Format(Qframework.Web.Mvc.Properties.Resources.PropertyRequired, Qframework.Web.Mvc.Properties.Resources.Name));
            }

            // Rejects a configuration whose Managers list contains the node's own Id.
            if (config.Managers != null && config.Managers.Count > 0 && config.Managers.Exists(m => m.Id == config.Id))
            {
                errors.Add(Resources.OrganizationNodeCannotBeManagerOfItself);
            }

            if (config.WorkQueueConfiguration != null)
            {
                // Nested work-queue errors are appended to the node's errors, so one response
                // reports both kinds.
                errors.AddRange(this.ValidateWorkQueueConfiguration(config.WorkQueueConfiguration));
            }

            return errors;
        }

        private async Task<WorkQueueConfigurationViewModel> GetWorkQueueConfigurationViewModel(WorkQueueConfigurationModel workQueueModel, string nodeName, PanelType panelType, bool allowCollapse)
        {
            // All three calls are started here and awaited only inside the constructor arguments,
            // so they run concurrently.
            var securityRolesEvaluation = this.NodeActions.EvaluateUserWorkQueueOperations(workQueueModel.NodeId, workQueueModel.SecurityRoles);
            var areMembersVisible = this.GARVAVIKSecurityActions.IsOperationAllowed(workQueueModel.NodeId, OrganizationNodeOperation.ManageSecurity);
            var allowEdit = this.GARVAVIKSecurityActions.IsOperationAllowed(workQueueModel.NodeId, OrganizationNodeOperation.Edit);

            // Member visibility comes from ManageSecurity and editability from Edit; the panel
            // settings are set after construction.
            return new WorkQueueConfigurationViewModel(workQueueModel, nodeName, this.GetViewableUserWorkQueueOperations(await securityRolesEvaluation), await allowEdit, await areMembersVisible) { PanelType = panelType, AllowCollapse = allowCollapse };
        }

        private List<string> ValidateWorkQueueConfiguration(WorkQueueConfigurationModel workQueueConfiguration)
        {
            var errors = new List<string>();

            // A null configuration yields a single error and skips the remaining checks.
            if (workQueueConfiguration == null)
            {
                errors.Add(Resources.WorkQueueConfigurationCannotBeEmpty);
            }
            else
            {
                if (workQueueConfiguration.NodeId == Guid.Empty)
                {
                   errors.Add(Resources.InvalidNodeId);
                }

                // Notification recipients are required only when DefinesMembersToNotify is set; a
                // null list and an empty list are treated the same.
                if (workQueueConfiguration.DefinesMembersToNotify)
                {
                    if (workQueueConfiguration.MembersToNotify == null || workQueueConfiguration.MembersToNotify.Count == 0)
                    {
                        errors.Add(Resources.WorkQueueNotificationAddresseesCannotBeEmpty);
                    }
                }

                if (workQueueConfiguration.DefinesValidity)
                {
                    // When DefinesValidity is set, both dates must have values, or .Value throws;
                    // equal dates pass, and only From later than To adds an error.
                    if (workQueueConfiguration.ValidFrom.Value.CompareTo(workQueueConfiguration.ValidTo.Value) > 0)
                    {
                        errors.Add(Resources.DateFromCannotBeAfterDateToForWorkQueueValidity);
                    }
                }
            }

            return errors;
        }


        private bool IsSupportedFile(string fileName)
        {
            // The name is lowercased before matching, so case differences in the uploaded name do
            // not matter when the extension constants are lower case.
            fileName = fileName.ToLower();
            // Either the compressed or the plain export extension is accepted, matching the two
            // formats Export can produce.
            return fileName != null && (fileName.EndsWith(FileNames.ExportExtension) || fileName.EndsWith(FileNames.ExportExtensionNoBinary));
        }

        private string GetSecureFileName(string fileName)
        {
            // Only dots are replaced; every other character of the name is kept as it is.
            return fileName.Replace('.', '_');
        }
    }
}
