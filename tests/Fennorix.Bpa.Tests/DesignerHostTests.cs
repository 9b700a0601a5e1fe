using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fennorix.Application.Bpm.BusinessLayer;
using Fennorix.Bpmn.Design.Activities;
using Fennorix.Bpmn.Design.Events;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Client.SecurityServices;
using Fennorix.Common;
using Fennorix.Steps.Design;
using Fennorix.Windows.Controls;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.UI;
using Qframework.Client.Session;
using Qframework.Common.Session;
using Xunit;

namespace Fennorix.Bpa.Tests
{
    /// <summary>
    /// The process designer, logged on to the in-process host, opens a template version of the
    /// solution tree, saves the graph drawn on it, checks it in, and opens it again.
    /// </summary>
    [Collection("Host")]
    public class DesignerHostTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test logs on here and logs off in
        /// Dispose. The shared "Host" collection keeps these tests from running in parallel with
        /// the other host tests.
        /// </summary>
        public DesignerHostTests()
        {
            SessionActions.LogOn("BPM", new ServerInfo
            {
                ServerName = ConfigurationManager.AppSettings["backEndServer"],
                Port = ConfigurationManager.AppSettings["backEndPort"],
                UserName = "administrator",
                Password = "Fennorix.2026"
            });
        }

        public void Dispose()
        {
            SessionActions.LogOffUser();
        }

        /// <summary>
        /// NewTemplateRequest and NewTemplateVersionRequest are passed here too, so one operation
        /// name creates all three kinds of node. The caller's SessionId is overwritten.
        /// </summary>
        private static Guid Create(NewPackageRequest request)
        {
            request.SessionId = ToolSession.Session.SessionId;
            return ToolSession.Dispatcher.ExecuteSync<PackageRequestResponse>("CreateNewPackage", request).PackageId;
        }

        /// <summary>
        /// Flattens the tree depth first, each node before its subitems. Subitems must not be null.
        /// </summary>
        private static IEnumerable<SolutionNode> All(IEnumerable<SolutionNode> nodes)
        {
            return nodes.SelectMany(node => new[] { node }.Concat(All(node.Subitems)));
        }

        /// <summary>The designer as the program sets it up, with the BPMN step classes.</summary>
        private static Designer NewDesigner()
        {
            var designer = new Designer();
            designer.Initialize(new Toolbox(), new PropertyGridControl(), new Stamper(), new ErrorList());
            designer.IsBpmn = true;
            // Keeps only types under the Fennorix.Bpmn.Design namespaces that have a non-empty
            // step key. The null check skips types that have no namespace.
            designer.LoadStepsClasses(typeof(UserTask).Assembly.GetTypes()
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("Fennorix.Bpmn.Design") && StepsManager.GetStepKey(t) != Guid.Empty)
                .Select(t => new TemplateStepClassResponse.TemplateClass { TemplateStepClassId = StepsManager.GetStepKey(t), DesignTypeName = t.FullName, AssemblyName = t.Assembly.GetName().Name })
                .ToList());
            return designer;
        }

        [Fact]
        public void VersionOfTheSolutionTreeSavedAndCheckedInOpensAgainWithItsGraph()
        {
            // Package, template and version are nested: each returned id is the container of the
            // next node.
            Guid container = Create(new NewPackageRequest { ContainerId = NewPackageRequest.RootPackageId, Name = "Designer" });
            Guid template = Create(new NewTemplateRequest { ContainerId = container, Name = "Leave" });
            Guid versionId = Create(new NewTemplateVersionRequest { ContainerId = template, Name = "1.0" });
            // Reloads the whole tree to find the new version. Single throws if the version is
            // missing or appears twice.
            var version = (SolutionVersion)All(Solution.Load().PackageList).Single(node => node.Id == versionId);

            TemplateVersionRequestResponse saved;
            using (Designer designer = NewDesigner())
            {
                designer.TemplateToGraph(version.Open());
                // The graph is taken to be the designer's first control.
                var graph = (GraphControl)designer.Controls[0];
                // Shapes are keyed by the step class key as a string, the same keys
                // LoadStepsClasses registered.
                Shape start = graph.AddShapeAndHistory(StepsManager.GetStepKey(typeof(StartEvent)).ToString(), new PointF(20, 100));
                Shape task = graph.AddShapeAndHistory(StepsManager.GetStepKey(typeof(UserTask)).ToString(), new PointF(120, 90));
                // The right connector of the start event is joined to the left connector of the
                // task, which gives the one connection asserted below.
                graph.Connect(start.Connectors.GetConnector(ConnectorLocation.Right), task.Connectors.GetConnector(ConnectorLocation.Left));
                saved = designer.GraphToTemplate(true);
                version.Save(saved);
                version.CheckIn();
            }
            // The tree is reloaded so the checked-in status comes from the server, not from the
            // local version object.
            Assert.Equal(CheckoutStatus.CheckedIn, All(Solution.Load().PackageList).Single(node => node.Id == versionId).CheckoutStatus);

            using (Designer designer = NewDesigner())
            {
                designer.TemplateToGraph(version.Open());
                TemplateVersionRequestResponse read = designer.GraphToTemplate(false);
                // Both sides are ordered by Id because the steps may be read back in a different
                // order.
                Assert.Equal(saved.Steps.Select(s => (s.Id, s.TemplateStepClassId)).OrderBy(s => s.Id), read.Steps.Select(s => (s.Id, s.TemplateStepClassId)).OrderBy(s => s.Id));
                Assert.Equal(saved.Connections.Single().ToTemplateStepId, read.Connections.Single().ToTemplateStepId);
            }
        }

        [Fact]
        public void WorkletRowOfTheItemsEditorShowsAStoredWorkletAndStoresItsEdit()
        {
            Guid container = Create(new NewPackageRequest { ContainerId = NewPackageRequest.RootPackageId, Name = "Items" });
            Guid template = Create(new NewTemplateRequest { ContainerId = container, Name = "Purchase" });
            Guid versionId = Create(new NewTemplateVersionRequest { ContainerId = template, Name = "1.0" });
            ((SolutionVersion)All(Solution.Load().PackageList).Single(node => node.Id == versionId)).Open();
            var store = new WorkletStore(versionId);
            store.Worklets.Add(new Worklet { Name = "Approval" });
            store.SaveWorklets();

            // A fresh WorkletStore is passed, so the row shows what SaveWorklets stored rather
            // than the in-memory list.
            using (var editor = new ItemsEditorForm(new ProjectExplorer(versionId), new WorkletStore(versionId)))
            {
                var row = (WorkletListViewItem)((ListView)editor.Controls[0]).Items.Cast<ListViewItem>().Single();
                Assert.Equal("Approval", row.Text);
                // The description is set through the type descriptor, the way a property grid
                // would set it.
                TypeDescriptor.GetProperties(row.Properties)["Description"].SetValue(row.Properties, "Manager approval");
                // Mono's SubItems.Clear keeps an empty first column, which .NET drops.
                Assert.Equal(new[] { "Approval", "Manager approval" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text).Where(text => text != ""));
            }
            // A third store reads the edit back, which proves that editing the row stored it.
            Assert.Equal("Manager approval", new WorkletStore(versionId).Worklets.Single().Description);
        }
    }
}
