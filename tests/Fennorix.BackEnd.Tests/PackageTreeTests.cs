using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Forms;
using Fennorix.BackEnd.BusinessActions.Operations;
using Fennorix.BackEnd.BusinessActions.Operations.TemplateData;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateData;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateRoles;
using Fennorix.EventHub.Dtos.Package.Operations.TemplateData;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Input;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Fennorix.Export.Messages.Templates;
using Qframework.BackEnd.BusinessActions;
using TemplateStepMessage = Fennorix.BusinessLayer.Messages.Templates.TemplateStepMessage;
using TemplateStepConnectionMessage = Fennorix.BusinessLayer.Messages.Templates.Actions.TemplateStepConnectionMessage;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The package tree through the host: containers, templates and versions, their check-out and
    /// check-in, export and import.
    /// </summary>
    [Collection(RunningHost.Collection)]
    public class PackageTreeTests
    {
        private readonly IActionDispatcher dispatcher;
        private readonly Guid sessionId;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test logs in and gets its own
        /// session on the host shared by the collection.
        /// </summary>
        public PackageTreeTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
            sessionId = dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "BPA",
                CultureName = "en-US",
                UICultureName = "en-US"
            }).SessionId;
        }

        private PackageRequestResponse Create(NewPackageRequest request)
        {
            // The session is set on the caller's own request object.
            request.SessionId = sessionId;
            return dispatcher.ExecuteSync<PackageRequestResponse>("CreateNewPackage", request);
        }

        private SimplePackageRequestResponse Call(string operation, SimplePackageRequestResponse request)
        {
            request.SessionId = sessionId;
            return dispatcher.ExecuteSync<SimplePackageRequestResponse>(operation, request);
        }

        private PackageRequestResponse Tree(Guid packageId)
        {
            return dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTree", new SimplePackageRequestResponse(packageId) { SessionId = sessionId });
        }

        /// <summary>
        /// A container holding a template whose checked-in content is one data item and one role,
        /// and a version of it.
        /// </summary>
        private PackageRequestResponse CreateTemplateWithItems(string name)
        {
            // Every caller passes its own name and works through the returned container's id, so
            // tests sharing one host only see their own tree under the root.
            var container = Create(new NewPackageRequest { ContainerId = NewPackageRequest.RootPackageId, Name = name });
            var template = Create(new NewTemplateRequest { ContainerId = container.PackageId, Name = name + " template" });
            // The version is created before the template is checked out and edited.
            Create(new NewTemplateVersionRequest { ContainerId = template.PackageId, Name = "1.0" });

            Call("CheckOutPackage", new SimplePackageRequestResponse(template.PackageId));
            var content = new PackageRequestResponse(template.PackageId) { TemplateData = new TemplateDataMessage(), TemplateRoles = new TemplateRoleMessage(), DataDomains = new DataDomainMessage(), Comment = "items" };
            string domainId = Guid.NewGuid().ToString();
            // Rows.Add is positional, so the values must follow the domain table's column order.
            // This row is the decimal domain Money with bounds 0 and 1000, and the Amount item
            // refers to its id.
            content.DataDomains.Tables[0].Rows.Add(domainId, "System.Decimal", "TextBox", 0m, 1000m, null, 10, false, null, null, "Money", null);
            // Colors is a list domain with keys R and G, which the data source test filters and
            // describes.
            content.DataDomains.Tables[0].Rows.Add(Guid.NewGuid().ToString(), "System.String", "ComboBox", null, null, "List", null, false, null,
                Fennorix.BusinessLayer.Messages.Forms.ListDataSourceXmlHandler.BuildListDataSourceXml(new List<Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared.DomainItemsDto>
                {
                    new Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared.DomainItemsDto { Key = "R", Value = "Red" },
                    new Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared.DomainItemsDto { Key = "G", Value = "Green" },
                }), "Colors", null);
            content.TemplateData.TemplateData.AddTemplateDataRow(Guid.NewGuid().ToString(), false, "Amount", "Order amount", "0", domainId, null, null, "Amount", 1, null, null, null);
            content.TemplateParameters = new List<TemplateParameterMessage> { new TemplateParameterMessage { Id = Guid.NewGuid(), Name = "ErpUrl", ParameterType = Fennorix.Common.TemplateParameterType.Text, Value = "http://127.0.0.1/erp" } };
            content.TemplateRoles.TemplateRole.AddTemplateRoleRow(Guid.NewGuid().ToString(), false, false, false, null, "Approver", "Approves orders", "Approver", 1, null);
            content.SessionId = sessionId;
            var checkedIn = dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", content);
            // A successful check-in clears CheckOutBy, which the other tests rely on before
            // checking the template out again.
            Assert.Equal(Guid.Empty, checkedIn.CheckOutBy);
            // The container is returned, not the template; callers reach the template as its only
            // sub-item.
            return container;
        }

        [Fact]
        public void TemplateCheckedOutEditedAndCheckedInIsReadBackInTheTree()
        {
            var container = CreateTemplateWithItems("Sales");

            var tree = Tree(container.PackageId);
            var template = Assert.IsType<TemplateRequestResponse>(Assert.Single(tree.SubItems));
            Assert.Equal("Sales template", template.Name);
            Assert.Equal("Amount", Assert.Single(template.TemplateData.TemplateData).Name);
            Assert.Equal("Approver", Assert.Single(template.TemplateRoles.TemplateRole).Name);
            var version = Assert.IsType<TemplateVersionRequestResponse>(Assert.Single(template.SubItems));
            Assert.Equal("1.0", version.Name);
            // Creating a version leaves it as a draft.
            Assert.True(version.IsDraft);

            // The domain declared on the template is resolved through the version's package id.
            var domain = dispatcher.ExecuteSync<Qframework.BusinessLayer.Messages.Interaction.DataRenderInfoMessage>("GetDataDomainRenderInfo", new PackageItemRequest
            {
                PackageId = version.PackageId,
                ItemId = new Guid(template.TemplateData.TemplateData[0].DomainId),
                SessionId = sessionId
            });
            Assert.Equal("Money", domain.DomainName);
            Assert.Equal(1000m, domain.MaxValue);

            var log = dispatcher.ExecuteSync<PackageLogResponse>("GetPackageLog", new SimplePackageRequestResponse(template.PackageId) { SessionId = sessionId });
            // Only the check-out and check-in are logged for the template; its creation adds no
            // entry.
            Assert.Equal(new[] { "CheckOut", "CheckIn" }, log.Entries.Select(e => e.ActionName));
        }

        [Fact]
        public void CheckInAndUndoAreRefusedWithoutACheckOutAndUndoDropsTheWorkingCopy()
        {
            var container = CreateTemplateWithItems("Purchases");
            Guid templateId = Tree(container.PackageId).SubItems[0].PackageId;

            var refused = Assert.Throws<FunctionalException>(() => dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage",
                new PackageRequestResponse(templateId) { TemplateData = new TemplateDataMessage(), SessionId = sessionId }));
            // The exact message text is asserted, so changing the wording breaks this test.
            Assert.Equal("Operation not allowed. Package must be checked out.", refused.Message);
            Assert.Throws<FunctionalException>(() => Call("UndoCheckOutPackage", new SimplePackageRequestResponse(templateId)));

            Call("CheckOutPackage", new SimplePackageRequestResponse(templateId));
            var workingCopy = dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTemp", new SimplePackageRequestResponse(templateId) { SessionId = sessionId });
            workingCopy.TemplateData.TemplateData.Rows.Clear();
            workingCopy.SessionId = sessionId;
            // Storing the working copy keeps the package checked out.
            Assert.NotEqual(Guid.Empty, dispatcher.ExecuteSync<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy).CheckOutBy);
            Assert.Empty(dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTemp", new SimplePackageRequestResponse(templateId) { SessionId = sessionId }).TemplateData.TemplateData);

            Call("UndoCheckOutPackage", new SimplePackageRequestResponse(templateId));
            // Tree on the template id itself returns the template as the root of its tree.
            var template = Tree(templateId);
            Assert.Equal(Guid.Empty, template.CheckOutBy);
            // Undo brings back the checked-in content with its one data item.
            Assert.Single(template.TemplateData.TemplateData);
        }

        [Fact]
        public void ExportedPackageImportedIntoAnotherContainerHasTheSameItems()
        {
            var source = CreateTemplateWithItems("Travel");
            var target = Create(new NewPackageRequest { ContainerId = NewPackageRequest.RootPackageId, Name = "Imported" });
            var sourceTemplate = Tree(source.PackageId).SubItems[0];
            Guid sourceTemplateId = sourceTemplate.PackageId;
            // No CheckOutPackage call precedes this on the version. The test needs GetPackageTemp,
            // UpdatePackageTemp and CheckInPackage to work on it as they are.
            var workingCopy = (TemplateVersionRequestResponse)dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTemp", new SimpleTemplateVersionRequestResponse { PackageId = sourceTemplate.SubItems[0].PackageId, SessionId = sessionId });
            var step = new TemplateStepMessage { Id = Guid.NewGuid(), Name = "Approve", TemplateStepClassId = Guid.NewGuid() };
            step.AddresseeRoles.Add(new Guid(sourceTemplate.TemplateRoles.TemplateRole[0].Id));
            workingCopy.Steps.Add(step);
            var drawing = new System.Xml.XmlDocument();
            drawing.LoadXml("<Connection />");
            // A connection from the step to itself is enough to carry the drawing XML through
            // export and import.
            workingCopy.Connections.Add(new Fennorix.BusinessLayer.Messages.Templates.Actions.TemplateStepConnectionMessage { Id = Guid.NewGuid(), FromTemplateStepId = step.Id, ToTemplateStepId = step.Id, GraphicConfigurationXml = drawing });
            workingCopy.SessionId = sessionId;
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", new PackageRequestResponse(workingCopy.PackageId) { SessionId = sessionId });
            // The integration and worklet are written straight through the data adapters for the
            // tenant, outside any check-out, so the export has to read them from the store.
            using (var context = new Qframework.Common.DataLayer.DataAccessContext())
            {
                var tenant = new Guid("8f1c2d3e-0000-4000-8000-000000000001");
                Fennorix.DataLayer.DataAdapterFactory.Instance.GetTemplateIntegrationDataAdapter(tenant).Update(new Fennorix.BusinessLayer.Templates.Items.TemplateIntegration { PackageId = sourceTemplateId, Name = "Erp", Configuration = "<Erp />" }, context);
                Fennorix.DataLayer.DataAdapterFactory.Instance.GetTemplateWorkletDataAdapter(tenant).Update(new Fennorix.BusinessLayer.Templates.Items.TemplateWorklet { PackageId = sourceTemplateId, Name = "Review" }, context);
            }

            PackageMessage file = dispatcher.ExecuteSync<PackageMessage>("ExportPackage", new ExportPackageRequest { PackageId = source.PackageId, SessionId = sessionId });
            // Going through an XML string and back means the import works on what a saved export
            // file would hold, not on the live object returned by ExportPackage.
            string xml = Qframework.Common.SerializationUtility.ObjectToXmlString(file);
            var imported = dispatcher.ExecuteSync<System.Collections.Generic.List<string>>("ImportPackage", new ImportPackageRequest
            {
                PackageId = target.PackageId,
                Package = Qframework.Common.SerializationUtility.XmlToObject<PackageMessage>(xml),
                SessionId = sessionId
            });
            // Import answers with the names it created, deepest first: the version, then the
            // template, then the container.
            Assert.Equal(new[] { "1.0", "Travel template", "Travel" }, imported);

            var original = Assert.IsType<TemplateRequestResponse>(Tree(source.PackageId).SubItems[0]);
            // The target container's only child is the imported container, and the template copy
            // is that container's only child.
            var copy = Assert.IsType<TemplateRequestResponse>(Assert.Single(Assert.Single(Tree(target.PackageId).SubItems).SubItems));
            Assert.NotEqual(original.PackageId, copy.PackageId);
            Assert.Equal(original.TemplateData.TemplateData.Select(d => d.Name), copy.TemplateData.TemplateData.Select(d => d.Name));
            Assert.Equal(original.TemplateRoles.TemplateRole.Select(r => r.Name), copy.TemplateRoles.TemplateRole.Select(r => r.Name));
            Assert.Equal("1.0", Assert.Single(copy.SubItems).Name);
            var copiedGraph = dispatcher.ExecuteSync<TemplateVersionRequestResponse>("GetTemplateVersionGraphInfo", new SimpleTemplateVersionRequestResponse { PackageId = copy.SubItems[0].PackageId, SessionId = sessionId });
            var copiedStep = Assert.Single(copiedGraph.Steps);
            Assert.Equal("<Connection />", Assert.Single(copiedGraph.Connections).GraphicConfigurationXml.OuterXml);
            // The step pointed at the source template's role. After import it must point at the
            // copy's own role, so role ids are remapped rather than carried over.
            Assert.Equal(new Guid(copy.TemplateRoles.TemplateRole[0].Id), Assert.Single(copiedStep.AddresseeRoles));
            var copied = new SimplePackageRequestResponse(copy.PackageId) { SessionId = sessionId };
            Assert.Equal("<Erp />", dispatcher.ExecuteSync<IntegrationMessage>("GetTemplateIntegrationItems", copied).Integration.Rows[0]["Configuration"]);
            Assert.Equal("Review", Assert.Single(dispatcher.ExecuteSync<List<WorkletMessage>>("GetTemplateWorkletItems", copied)).Name);

            var parameters = dispatcher.ExecuteSync<List<TemplateParameterMessage>>("GetInheritedTemplateParameters", new SimplePackageRequestResponse(copy.SubItems[0].PackageId) { SessionId = sessionId });
            Assert.Equal("http://127.0.0.1/erp", Assert.Single(parameters).Value);
            // The parameter value is copied, but the parameter gets a new Id in the copy.
            Assert.NotEqual(original.TemplateParameters[0].Id, parameters[0].Id);
        }

        [Fact]
        public void PackageOperationsMappedAndAppliedToTheWorkingCopyAreCheckedIn()
        {
            var container = CreateTemplateWithItems("Claims");
            Guid templateId = Tree(container.PackageId).SubItems[0].PackageId;
            Guid amountId = new Guid(Tree(templateId).TemplateData.TemplateData[0].Id);
            Guid dateId = Guid.NewGuid();

            // Order matters here. Date is created and then deleted in the same batch, and Amount
            // is renamed to Total, so afterwards only Total remains. Auditor joins Approver.
            List<PackageOperationBase> operations = PackageOperationMapper.Map(new List<PackageOperationMessage>
            {
                new CreateTemplateDataOperationMessage(new List<CreateUpdateTemplateDataRequest> { new CreateUpdateTemplateDataRequest { Id = dateId, Name = "Date", Label = "Date" } }),
                new UpdateTemplateDataOperationMessage(new List<CreateUpdateTemplateDataRequest> { new CreateUpdateTemplateDataRequest { Id = amountId, Name = "Total", Label = "Total" } }),
                new CreateTemplateRolesOperationMessage(new List<CreateUpdateTemplateRoleRequest> { new CreateUpdateTemplateRoleRequest { Id = Guid.NewGuid(), Name = "Auditor" } }),
                new DeleteTemplateDataOperationMessage(new List<Guid> { dateId }),
            });
            Assert.IsType<CreateTemplateDataOperation>(operations[0]);
            Assert.IsType<Fennorix.BackEnd.BusinessActions.Operations.Template.UpdateTemplateDataOperation>(operations[1]);

            Call("CheckOutPackage", new SimplePackageRequestResponse(templateId));
            var workingCopy = dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTemp", new SimplePackageRequestResponse(templateId) { SessionId = sessionId });
            // Apply only changes the in-memory working copy; nothing is stored until
            // UpdatePackageTemp.
            operations.ForEach(operation => operation.Apply(workingCopy));
            // Each operation keeps the notifications it raised while applying, and creating one
            // data item gives exactly one.
            Assert.IsType<CreateTemplateDataNotificationDto>(operations[0].GetNotifications().Single());
            workingCopy.SessionId = sessionId;
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);
            // The check-in request carries no content. What gets checked in is the working copy
            // stored by UpdatePackageTemp.
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", new PackageRequestResponse(templateId) { SessionId = sessionId });

            var template = Tree(templateId);
            Assert.Equal("Total", Assert.Single(template.TemplateData.TemplateData).Name);
            // The roles are sorted before comparing because their stored order is not part of what
            // is checked.
            Assert.Equal(new[] { "Approver", "Auditor" }, template.TemplateRoles.TemplateRole.Select(r => r.Name).OrderBy(n => n));
        }

        [Fact]
        public void GraphOperationAppliedToTheWorkingCopyOfAVersionIsCheckedInAndReadBack()
        {
            var template = Tree(CreateTemplateWithItems("Leave").PackageId).SubItems[0];
            Guid versionId = template.SubItems[0].PackageId;
            Guid approverId = new Guid(template.TemplateRoles.TemplateRole[0].Id);
            var start = new TemplateStepMessage { Id = Guid.NewGuid(), Name = "Request", TemplateStepClassId = Guid.NewGuid() };
            start.ConfigurationXml.LoadXml("<StartEventConfiguration />");
            var approve = new TemplateStepMessage { Id = Guid.NewGuid(), Name = "Approve", TemplateStepClassId = Guid.NewGuid() };
            approve.ConfigurationXml.LoadXml("<UserTaskConfiguration />");
            approve.AddresseeRoles.Add(approverId);
            approve.ReferencedWorkletId = Guid.NewGuid();
            var graph = new UpdateGraphRequest { GraphXml = "<graph />" };
            graph.Steps.AddRange(new[] { start, approve });
            graph.Connections.Add(new TemplateStepConnectionMessage { Id = Guid.NewGuid(), FromTemplateStepId = start.Id, ToTemplateStepId = approve.Id, IsDefault = true });
            // Mapping one graph message gives exactly one operation.
            var operation = PackageOperationMapper.Map(new List<PackageOperationMessage> { new Fennorix.BusinessLayer.Messages.Templates.Operations.Graph.UpdateGraphOperationMessage { GraphRequest = graph } }).Single();

            var workingCopy = Assert.IsType<TemplateVersionTempRequestResponse>(dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTemp",
                new SimpleTemplateVersionRequestResponse { PackageId = versionId, SessionId = sessionId }));
            operation.Apply(workingCopy);
            // Request, whose configuration root is StartEventConfiguration, comes out as
            // StartEvent, and Approve comes out as UserTask, in the order the graph request lists
            // them.
            var steps = Assert.IsType<Fennorix.EventHub.Dtos.Package.Operations.Graph.StepListUpdatedNotificationDto>(operation.GetNotifications().Single()).Steps;
            Assert.Equal(new[] { "StartEvent", "UserTask" }, steps.Select(step => step.StepType.ToString()));
            workingCopy.SessionId = sessionId;
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", new PackageRequestResponse(versionId) { SessionId = sessionId });

            var stored = dispatcher.ExecuteSync<TemplateVersionRequestResponse>("GetTemplateVersionGraphInfo", new SimpleTemplateVersionRequestResponse { PackageId = versionId, SessionId = sessionId });
            // The stored steps come back as Approve then Request, the reverse of how they were
            // added, so this assertion depends on the read order.
            Assert.Equal(new[] { "Approve", "Request" }, stored.Steps.Select(step => step.Name));
            Assert.Equal("StartEventConfiguration", stored.Steps.Single(step => step.Id == start.Id).ConfigurationXml.DocumentElement.Name);
            Assert.Equal(approve.Id, Assert.Single(stored.Connections).ToTemplateStepId);
            Assert.Equal(approverId, Assert.Single(stored.Steps.Single(step => step.Id == approve.Id).AddresseeRoles));
            // The version is found from the worklet id the Approve step refers to, even though no
            // worklet with that id was created.
            Assert.Equal("1.0", Assert.Single(dispatcher.ExecuteSync<List<SimpleTemplateVersionRequestResponse>>("GetReferencingTemplateVersions",
                new TemplateWorkletRequest { WorkletId = approve.ReferencedWorkletId, SessionId = sessionId })).Name);
            // The request's GraphXml is stored as the version's GraphicXml.
            Assert.Equal("graph", stored.GraphicXml.DocumentElement.Name);
        }

        [Fact]
        public void FormDesignerEditsTheWorkingCopyOfAVersionAndReadsItsItemsUpThePackageChain()
        {
            var container = CreateTemplateWithItems("Forms");
            var template = Tree(container.PackageId).SubItems[0];
            Guid versionId = template.SubItems[0].PackageId;
            Guid domainId = new Guid(template.TemplateData.TemplateData[0].DomainId);

            Guid actionId = Guid.NewGuid();
            // FormAction reads the user and tenant from the pipeline variables registered under
            // its action id. They are set as strings, not Guids.
            var variables = BusinessActionPipelineVariables.AddNew(actionId);
            variables["UserId"] = "8f1c2d3e-0000-4000-8000-000000000002";
            variables["TenantId"] = "8f1c2d3e-0000-4000-8000-000000000001";
            try
            {
                var form = new FormAction(actionId);
                form.CreateTemplateData(new DataInputDto { PackageId = versionId, Id = Guid.NewGuid(), Name = "Comment", DomainId = domainId, DomainName = "Money" });
                form.CreateTemplateRole(new RoleInputDto { PackageId = versionId, Id = Guid.NewGuid(), Name = "Reviewer" });

                var info = form.GetTemplateVersionInfo(versionId);
                // The version's own items come first, then those inherited from the template.
                Assert.Equal(new[] { "Comment", "Amount" }, info.Data.Select(d => d.Name));
                Assert.Equal(new[] { "Reviewer", "Approver" }, info.Roles.Select(r => r.Name));
                Assert.Equal("Money", info.Data[0].Domain.Name);
                // The parent chain ends at the root package.
                Assert.Equal(NewPackageRequest.RootPackageId, info.Parents.Last());
            }
            finally
            {
                // Releasing in finally keeps the variables of this action id from outliving the
                // test when an assert fails.
                BusinessActionPipelineVariables.Release(actionId);
            }

            // With no explicit check-out here, this check-in stores the edits FormAction made on
            // the version.
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", new PackageRequestResponse(versionId) { SessionId = sessionId });
            // Only Comment is declared on the version itself; Amount stays declared on the
            // template.
            Assert.Equal("Comment", Assert.Single(Tree(versionId).TemplateData.TemplateData).Name);
        }

        [Fact]
        public void CheckInOfADesignerFormMakesTheDataItsFormLacksOptional()
        {
            var container = CreateTemplateWithItems("Designer");
            var template = Tree(container.PackageId).SubItems[0];
            Guid versionId = template.SubItems[0].PackageId;
            Guid amountId = new Guid(template.TemplateData.TemplateData[0].Id);
            Guid formId = Guid.NewGuid();
            var step = new TemplateStepMessage { Id = Guid.NewGuid(), Name = "Fill", TemplateStepClassId = Guid.NewGuid(), CustomFormId = formId };
            step.Scope = new ScopeMessage { DataScope = new List<ScopeMessage.ScopeMessageDataItem> { new ScopeMessage.ScopeMessageDataItem { DataId = amountId, Scope = "Editable" } } };

            var workingCopy = (TemplateVersionRequestResponse)dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTemp", new SimpleTemplateVersionRequestResponse { PackageId = versionId, SessionId = sessionId });
            workingCopy.CustomForms.CustomForm.Rows.Add(formId.ToString(), "Request form", "", Guid.NewGuid().ToString());
            workingCopy.Steps.Add(step);
            workingCopy.SessionId = sessionId;
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);

            // Checking in a version whose step shows a designer form makes an HTTP call to a form
            // service at this fixed address. The listener must be started before CheckInPackage,
            // or nothing will be listening when that call is made.
            var formService = new System.Net.HttpListener();
            formService.Prefixes.Add("http://127.0.0.1:17781/");
            formService.Start();
            string checkedIn = null;
            var serving = System.Threading.Tasks.Task.Run(() =>
            {
                var call = formService.GetContext();
                checkedIn = call.Request.Url.PathAndQuery + " " + new System.IO.StreamReader(call.Request.InputStream).ReadToEnd();
                // The answer lists the step and data pairs the form lacks. Naming Amount in step
                // Fill is what turns its Editable scope into Optional, as asserted below.
                byte[] missing = System.Text.Encoding.UTF8.GetBytes("[{\"StepId\":\"" + step.Id + "\",\"ElementId\":\"" + amountId + "\"}]");
                call.Response.ContentType = "application/json";
                call.Response.OutputStream.Write(missing, 0, missing.Length);
                call.Response.Close();
            });
            try
            {
                dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", new PackageRequestResponse(versionId) { SessionId = sessionId });
                // Waiting after the check-in ensures the handler has set checkedIn before the
                // asserts read it. It also surfaces any exception thrown inside the handler.
                serving.Wait();
            }
            finally
            {
                // Closing in finally frees the port even when the check-in throws, so a later run
                // can bind it again.
                formService.Close();
            }

            // The listener records the path and query, a space, then the request body; the tenant
            // in the query is the one the pipeline variables and data adapters use elsewhere in
            // these tests.
            Assert.StartsWith("/api/Form/CheckIn?tenantId=8f1c2d3e-0000-4000-8000-000000000001&versionId=" + versionId + " ", checkedIn);
            Assert.Contains(amountId.ToString(), checkedIn);
            var graph = dispatcher.ExecuteSync<TemplateVersionRequestResponse>("GetTemplateVersionGraphInfo", new SimpleTemplateVersionRequestResponse { PackageId = versionId, SessionId = sessionId });
            Assert.Equal(ScopeMessage.Optional, Assert.Single(graph.Steps).Scope.DataScope.Single().Scope);
        }

        [Fact]
        public void StepClassesAndTheirAssembliesAreTheInstallationsAndTheTenantsOwnButNotOtherTenants()
        {
            using (var context = new Qframework.Common.DataLayer.DataAccessContext())
            {
                // A null tenant_id makes the class shared by the installation. The second row
                // belongs to a freshly made tenant that no session here uses.
                foreach (var row in new[] { new object[] { "Shared step", null }, new object[] { "Other tenant's step", Guid.NewGuid() } })
                    Qframework.Common.DataLayer.DataAccessHelper.ExecuteNonQuery(
                        "INSERT INTO template_step_class (id, tenant_id, friendly_name, assembly_name, is_start) VALUES (@id, @tenant, @name, 'Steps', true)", context,
                        Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "id", Guid.NewGuid()),
                        Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "tenant", row[1]),
                        Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "name", row[0]));
                Qframework.Common.DataLayer.DataAccessHelper.ExecuteNonQuery("INSERT INTO template_assembly (name, content) VALUES ('Steps', @content)", context,
                    Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "content", new byte[] { 77, 90 }));
            }

            var classes = dispatcher.ExecuteSync<TemplateStepClassResponse>("GetStepClasses", new Qframework.BackEnd.Messages.VoidRequest { SessionId = sessionId });
            // Both inserted classes use assembly "Steps", so exactly one match shows the other
            // tenant's class is left out and the class with a null tenant is kept. Classes with
            // other assemblies may already exist in the shared host.
            var shared = Assert.Single(classes.StepClasses, c => c.AssemblyName == "Steps");
            Assert.Equal("Shared step", shared.Name);
            Assert.True(shared.IsStart);
            // The assembly bytes come back exactly as inserted, looked up by the class's assembly
            // name.
            Assert.Equal(new byte[] { 77, 90 }, dispatcher.ExecuteSync<byte[]>("GetAssembly", new Qframework.BackEnd.Messages.GenericItemRequest<string> { Item = shared.AssemblyName, SessionId = sessionId }));
        }

        [Fact]
        public void DataAndRolesOfATemplateAreReadFromItsVersionThroughTheirOperations()
        {
            var template = Tree(CreateTemplateWithItems("Hiring").PackageId).SubItems[0];
            Guid versionId = template.SubItems[0].PackageId;

            var data = dispatcher.ExecuteSync<TemplateDataMessage>("GetInheritedTemplateData", new SimplePackageRequestResponse(versionId) { SessionId = sessionId });
            Guid amountId = new Guid(Assert.Single(data.TemplateData).Id);
            // Amount is declared on the template, so the version's own items are empty while its
            // inherited ones hold Amount.
            Assert.Empty(dispatcher.ExecuteSync<TemplateDataMessage>("GetTemplateDataItems", new SimplePackageRequestResponse(versionId) { SessionId = sessionId }).TemplateData);
            Assert.Equal("Amount", dispatcher.ExecuteSync<Fennorix.BusinessLayer.Messages.Flows.DataMessage>("GetTemplateDatum", new TemplateDataRequest { DataId = amountId, SessionId = sessionId }).Name);
            Assert.Equal("Money", dispatcher.ExecuteSync<Qframework.BusinessLayer.Messages.Interaction.DataRenderInfoMessage>("GetTemplateDataRenderInfo", new TemplateDataRequest { DataId = amountId, SessionId = sessionId }).DomainName);
            // The description of a value in the decimal Money domain is the value text itself.
            Assert.Equal("12", dispatcher.ExecuteSync<string>("GetTemplateDataItemDescription", new TemplateDataItemDescriptionRequest { DataId = amountId, Value = "12", SessionId = sessionId }));

            var roles = dispatcher.ExecuteSync<TemplateRoleMessage>("GetInheritedTemplateRolesFull", new SimplePackageRequestResponse(versionId) { SessionId = sessionId });
            Guid approverId = new Guid(Assert.Single(roles.TemplateRole).Id);
            Assert.Equal("Approver", dispatcher.ExecuteSync<TemplateRoleRenderInfoMessage>("GetTemplateRoleRenderInfo", new TemplateRoleRequest { RoleId = approverId, SessionId = sessionId }).Label);
        }

        [Fact]
        public void ItemsAPackageDeclaresAreReadWithThoseOfThePackagesAbove()
        {
            var template = Tree(CreateTemplateWithItems("Items").PackageId).SubItems[0];
            Guid versionId = template.SubItems[0].PackageId;
            var tenant = new Guid("8f1c2d3e-0000-4000-8000-000000000001");
            var factory = Fennorix.DataLayer.DataAdapterFactory.Instance;
            using (var context = new Qframework.Common.DataLayer.DataAccessContext())
            {
                factory.GetTemplateEventHandlerDataAdapter(tenant).Update(new Fennorix.BusinessLayer.Templates.Items.TemplateEventHandler { PackageId = template.PackageId, Name = "OnStart" }, context);
                factory.GetTemplateIntegrationDataAdapter(tenant).Update(new Fennorix.BusinessLayer.Templates.Items.TemplateIntegration { PackageId = template.PackageId, Name = "Erp" }, context);
                // Unlike the other items, the validation is declared on the version itself.
                factory.GetValidationDataAdapter(tenant).Update(new Fennorix.BusinessLayer.Templates.Items.Validation { PackageId = versionId, Name = "Positive" }, context);
                factory.GetBotDataAdapter(tenant).Update(new Fennorix.BusinessLayer.Templates.Items.Bot { PackageId = template.PackageId, Name = "Mailer" }, context);
                factory.GetTemplateWorkletDataAdapter(tenant).Update(new Fennorix.BusinessLayer.Templates.Items.TemplateWorklet { PackageId = template.PackageId, Name = "Review" }, context);
            }
            var version = new SimplePackageRequestResponse(versionId) { SessionId = sessionId };

            Assert.Equal("OnStart", dispatcher.ExecuteSync<TemplateEventHandlerMessage>("GetInheritedTemplateEventHandlers", version).TemplateEventHandler.Rows[0]["Name"]);
            Assert.Equal("Erp", dispatcher.ExecuteSync<IntegrationMessage>("GetInheritedTemplateIntegrations", version).Integration.Rows[0]["Name"]);
            // The version's own items exclude the template's, and only the Inherited operations
            // see those.
            Assert.Empty(dispatcher.ExecuteSync<IntegrationMessage>("GetTemplateIntegrationItems", version).Integration.Rows);
            Assert.Equal("Positive", Assert.Single(dispatcher.ExecuteSync<List<ValidationMessage>>("GetValidations", version)).Name);
            Assert.Equal("Mailer", Assert.Single(dispatcher.ExecuteSync<List<BotMessage>>("GetInheritedBots", version)).Name);
            var worklet = Assert.Single(dispatcher.ExecuteSync<List<WorkletMessage>>("GetInheritedTemplateWorklets", version));
            Assert.Equal("Review", dispatcher.ExecuteSync<WorkletMessage>("GetTemplateWorklet", new TemplateWorkletRequest { WorkletId = worklet.Id, SessionId = sessionId }).Name);
        }

        [Fact]
        public void AListDomainsItemsAreFilteredAndDescribedThroughTheDataSourceOperations()
        {
            var template = Tree(CreateTemplateWithItems("Paint").PackageId).SubItems[0];
            Guid colorsId = new Guid(template.DataDomains.DataDomain.Single(d => d.Name == "Colors").DomainId);

            var found = dispatcher.ExecuteSync<Qframework.BusinessLayer.Messages.DataSource.DataSourceResponse>("GetDomainDataSourceData",
                new Qframework.BusinessLayer.Messages.DataSource.DomainDataSourceRequest { DomainId = colorsId, FiterDescriptionString = "gre", SessionId = sessionId });
            Assert.Equal("G", Assert.Single(found.Data.Tables[0].Rows.Cast<System.Data.DataRow>())["Key"]);
            // A list value's description is the text paired with its key in the domain's list.
            Assert.Equal("Red", dispatcher.ExecuteSync<string>("GetDataSourceItemDescription",
                new Qframework.BusinessLayer.Messages.DataSource.DataSourceItemDescriptionRequest { DomainId = colorsId, Value = "R", SessionId = sessionId }));
        }

        [Fact]
        public void TheSitesReadTheFormsAFlowStartsAndRespondsWithAndTheMembersARoleOffers()
        {
            var template = Tree(CreateTemplateWithItems("Sites").PackageId).SubItems[0];
            Guid versionId = template.SubItems[0].PackageId, formId = Guid.NewGuid(), stepId = Guid.NewGuid(), flowId = Guid.NewGuid(), flowStepId = Guid.NewGuid();
            var workingCopy = (TemplateVersionRequestResponse)dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTemp", new SimpleTemplateVersionRequestResponse { PackageId = versionId, SessionId = sessionId });
            // With null in the fourth column, this form is asserted below to be an MVC form,
            // unlike the GUID given in the designer form test.
            workingCopy.CustomForms.CustomForm.Rows.Add(formId.ToString(), "Request form", "", null);
            workingCopy.FlowFormConfig = new FormConfigurationMessage { CustomFormId = formId };
            workingCopy.Steps.Add(new TemplateStepMessage { Id = stepId, Name = "Fill", TemplateStepClassId = Guid.NewGuid(), CustomFormId = formId });
            var role = workingCopy.TemplateRoles.TemplateRole.AddTemplateRoleRow(Guid.NewGuid().ToString(), false, false, true, null, "Clerk", null, "Clerk", 1, null);
            // The member's user id is the same UserId that the pipeline variables carry below.
            workingCopy.TemplateRoles.TemplateRoleMember.AddTemplateRoleMemberRow("8f1c2d3e-0000-4000-8000-000000000002", "User", "Administrator", null, role);
            workingCopy.SessionId = sessionId;
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", new PackageRequestResponse(versionId) { SessionId = sessionId });
            // The flow and its step are inserted directly with status 0, so the form lookups have
            // a flow and a flow step to resolve through.
            using (var context = new Qframework.Common.DataLayer.DataAccessContext())
                Qframework.Common.DataLayer.DataAccessHelper.ExecuteNonQuery("INSERT INTO flow (id, tenant_id, template_version_id, status) VALUES (@flow, @tenant, @version, 0); " +
                    "INSERT INTO flow_step (id, flow_id, template_step_id, status) VALUES (@flowStep, @flow, @step, 0)", context,
                    Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "flow", flowId), Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "flowStep", flowStepId),
                    Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "tenant", new Guid("8f1c2d3e-0000-4000-8000-000000000001")),
                    Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "version", versionId), Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "step", stepId));

            Guid actionId = Guid.NewGuid();
            var variables = BusinessActionPipelineVariables.AddNew(actionId);
            variables["UserId"] = "8f1c2d3e-0000-4000-8000-000000000002";
            variables["TenantId"] = "8f1c2d3e-0000-4000-8000-000000000001";
            try
            {
                var forms = new Fennorix.BackEnd.BusinessActions.Templates.CustomFormAction(actionId);
                Assert.True(Assert.Single(forms.GetStartFlowCustomFormById(template.PackageId, versionId).CustomForm).IsMvc);
                Assert.Equal("Request form", forms.GetFlowCustomFormById(flowId).CustomForm[0].Name);
                // No edit form was configured, so the list is empty rather than null.
                Assert.Equal(0, forms.GetFlowEditCustomFormById(flowId).CustomForm.Count);
                Assert.Equal("Request form", Assert.Single(forms.GetTaskResponseCustomFormById(flowId, flowStepId).CustomForm).Name);
                // This is null until the form row has from_designer_id set, which the UPDATE below
                // does with the form's own id.
                Assert.Null(forms.GetTaskResponseCustomFormFromDesignerIdById(flowId, flowStepId));
                using (var context = new Qframework.Common.DataLayer.DataAccessContext())
                    Qframework.Common.DataLayer.DataAccessHelper.ExecuteNonQuery("UPDATE custom_form SET from_designer_id = @id WHERE id = @id", context, Qframework.Common.DataLayer.DataAccessHelper.CreateParameter(context, "id", formId));
                Assert.Equal(formId.ToString(), forms.GetTaskResponseCustomFormFromDesignerIdById(flowId, flowStepId));
                // The member was stored with the display name Administrator, and the search
                // "admin" matches it.
                var options = new Fennorix.BackEnd.BusinessActions.Templates.TemplateRoleAction(actionId).GetTemplateRoleMembersOptions(new TemplateRoleMemberOptionsRequest { RoleId = new Guid(role.Id), Search = "admin" });
                Assert.Equal(Qframework.Common.SecurityMemberType.User, Assert.Single(options).SecurityMemberType);
            }
            finally
            {
                BusinessActionPipelineVariables.Release(actionId);
            }
        }
    }
}
