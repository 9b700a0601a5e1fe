using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.GARVAVIK.Mvc.Models;
using Fennorix.GARVAVIK.Mvc.Models.Members;
using Fennorix.Mvc;
using Fennorix.Mvc.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector.
    /// The trees, members and history pass through as the API's JSON.
    /// </summary>
    public class NodeActions : WebActions
    {
        public NodeActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        private Qframework.Client.Connector Connector => SessionManager.Connector;

        /// <summary>
        /// This is the whole tree: the root node with all its descendants.
        /// </summary>
        public Task<object> GetOrganizationNodeTree() => GetOrganizationNodeTree(OrganizationNodeRequest.RootNodeId, true);

        public Task<object> GetOrganizationNodeTree(Guid nodeId, bool recursive) =>
            Connector.PutAsync<object>("GetOrganizationNodeChildren", new OrganizationNodeChildrenRequest(nodeId, null, recursive));

        public Task<object> GetOrganizationNodeMembers(Guid nodeId) => Connector.PutAsync<object>("GetOrganizationNodeMembers", new OrganizationNodeRequestResponse(nodeId));

        public Task EnableNode(Guid nodeId) => Connector.PutAsync("EnableNode", new OrganizationNodeRequest(nodeId));

        public Task DisableNode(Guid nodeId) => Connector.PutAsync("DisableNode", new OrganizationNodeRequest(nodeId));

        /// <summary>
        /// The node id is sent as an anonymous object, so its property name is what the back end
        /// binds.
        /// </summary>
        public Task DeleteOrganizationNode(Guid nodeId) => Connector.DeleteAsync("DeleteOrganizationNode", new { nodeId });

        public async Task<OrganizationNodeModel> Create(Guid parentId, string name) =>
            ToModel(await Connector.PostAsync<JObject>("CreateNewOrganizationNode", new NewOrganizationNodeRequest(parentId, name, null, false)));

        public Task Move(Guid nodeId, Guid destinationNodeId) =>
            Connector.PostAsync("MoveOrganizationNode", new NewOrganizationNodeRequest(destinationNodeId, new OrganizationNodeRequestResponse(nodeId)));

        public Task Rename(Guid nodeId, string newName) => Connector.PutAsync("RenameOrganizationNode", new OrganizationNodeRequestResponse(nodeId) { Name = newName });

        public Task<List<string>> Import(Guid parentId, Stream file, string fileName, bool overrideCurrent, bool deleteCurrentElements)
        {
            // Only file names ending in the export extension are gunzipped; other files are read
            // as they are. The content is parsed into a JSON tree, so it reaches the back end
            // unchanged in shape.
            var content = new StreamReader(fileName.EndsWith(FileNames.ExportExtension) ? new GZipStream(file, CompressionMode.Decompress) : file).ReadToEnd();
            return Connector.PostAsync<List<string>>("ImportOrganizationNode", new { NodeId = parentId, Data = JsonConvert.DeserializeObject(content), DeleteMissing = deleteCurrentElements });
        }

        /// <summary>
        /// The node's organization model as JSON, gzipped when asked.
        /// </summary>
        public async Task<byte[]> Export(Guid nodeId, bool gZipCompress)
        {
            // The exported model is serialized back to JSON and encoded as UTF-8 bytes.
            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(await Connector.PutAsync<object>("ExportOrganizationNode", new OrganizationNodeRequest(nodeId))));
            if (!gZipCompress)
            {
                return json;
            }

            using (var output = new MemoryStream())
            {
                // The gzip stream is disposed before ToArray so its final block and footer are
                // written. Reading the output inside this block would give a truncated archive.
                using (var zip = new GZipStream(output, CompressionLevel.Optimal))
                {
                    zip.Write(json, 0, json.Length);
                }

                return output.ToArray();
            }
        }

        public Task<OrganizationNodeLogResponse> GetHistory(Guid nodeId) => Connector.GetAsync<OrganizationNodeLogResponse>("GetOrganizationNodeHistory", new { nodeId });

        /// <summary>
        /// The queue's configuration, with its roles' operations on the node out of the back end's role message.
        /// </summary>
        public async Task<WorkQueueConfigurationModel> GetWorkQueueConfiguration(Guid nodeId)
        {
            var message = await Connector.GetAsync<JObject>("GetWorkQueueConfiguration", new { nodeId });
            // The roles arrive as the back end's role message, not the model's shape. They are
            // taken out before ToObject so they can be converted separately.
            var roles = message["SecurityRoles"]?.ToObject<SecurityRoleMessage>();
            message.Remove("SecurityRoles");
            var model = message.ToObject<WorkQueueConfigurationModel>();
            model.NodeId = nodeId;
            // MembersToNotify is never left null for the views.
            model.MembersToNotify = model.MembersToNotify ?? new List<SecurityMemberModel>();
            // Only operations on this node are kept. Missing roles give an empty list.
            model.SecurityRoles = MessageHelper.TransformSecurityRole(roles, nodeId.ToString());
            return model;
        }

        public Task SaveWorkQueueConfiguration(WorkQueueConfigurationModel workQueueConfiguration) =>
            Connector.PostAsync("SaveWorkQueueConfiguration", new { workQueueConfiguration.NodeId, WorkQueueConfiguration = workQueueConfiguration });

        /// <summary>
        /// A work queue's roles are the node's; a node saved with no work queue roles keeps its roles (the node's own
        /// permissions are saved beside, at the same time).
        /// </summary>
        public Task UpdateWorkQueuePermissions(Guid nodeId, List<SecurityRoleModel> securityRoles) =>
            securityRoles == null || securityRoles.Count == 0 ? Task.CompletedTask : UpdateOrganizationNodePermissions(nodeId, securityRoles);

        /// <summary>
        /// Null roles are evaluated as an empty set.
        /// </summary>
        public Task<List<UserOperationsModel>> EvaluateUserWorkQueueOperations(Guid nodeId, List<SecurityRoleModel> securityRoles) =>
            Connector.PutAsync<List<UserOperationsModel>>("EvaluateUserNodeOperations", new SecurityOrganizationNodeOperationRequest { NodeId = nodeId, Roles = ModelToMessageHelper.TransformSecurityRole(securityRoles ?? new List<SecurityRoleModel>(), nodeId.ToString()) });

        public async Task<OrganizationNodeModel> GetOrganizationNode(Guid nodeId) => ToModel(await Connector.PutAsync<JObject>("GetOrganizationNode", new OrganizationNodeRequestResponse(nodeId)));

        public async Task<List<SecurityRoleModel>> GetOrganizationNodePermissions(Guid nodeId) =>
            MessageHelper.TransformSecurityRole(await Connector.PutAsync<SecurityRoleMessage>("GetOrganizationNodeSecurityRoles", new SecurityOrganizationNodeOperationRequest { NodeId = nodeId }), nodeId.ToString());

        public Task UpdateOrganizationNodePermissions(Guid nodeId, List<SecurityRoleModel> permissions) =>
            Connector.PostAsync("UpdateOrganizationNodeSecurityRoles", new SecurityOrganizationNodeOperationRequest { NodeId = nodeId, Roles = ModelToMessageHelper.TransformSecurityRole(permissions ?? new List<SecurityRoleModel>(), nodeId.ToString()) });

        public async Task<OrganizationNodeModel> SaveOrganizationNodeConfiguration(OrganizationNodeModel nodeConfiguration)
        {
            var node = JObject.FromObject(nodeConfiguration);
            // The back end expects managers wrapped as {"SecurityMember": [...]}, and ToModel
            // undoes this on the reply.
            node["Managers"] = new JObject { ["SecurityMember"] = node["Managers"] };
            return ToModel(await Connector.PostAsync<JObject>("UpdateOrganizationNode", node));
        }

        /// <summary>
        /// The node of the API's message: its managers are the rows of the message's member table.
        /// </summary>
        private static OrganizationNodeModel ToModel(JObject node)
        {
            // When the message has no managers, the model keeps whatever ToObject gave it.
            var managers = node["Managers"]?["SecurityMember"];
            node.Remove("Managers");
            var model = node.ToObject<OrganizationNodeModel>();
            model.Managers = managers?.ToObject<List<SecurityMemberModel>>() ?? model.Managers;
            return model;
        }
    }
}
