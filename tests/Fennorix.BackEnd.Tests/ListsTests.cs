using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.BackEnd.Messages.Security;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The views, charts, KPIs, dashboards and links of the lists area, through the host's
    /// operations, as the administrator of the seed.
    /// </summary>
    [Collection("Host")]
    public class ListsTests
    {
        private static readonly Guid AdministratorsRole = new Guid("8f1c2d3e-0000-4000-8000-000000000003");
        private readonly IActionDispatcher dispatcher;
        private readonly Guid session;
        private readonly Guid package = Guid.NewGuid();

        public ListsTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
            session = dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "FennorixWebSite",
                CultureName = "en-US",
                UICultureName = "en-US"
            }).SessionId;
        }

        private static List<PackageItemPermissionMessage> Allow(Guid role)
        {
            return new List<PackageItemPermissionMessage> { new PackageItemPermissionMessage { SecurityRole = new SimpleSecurityRoleMessage(role), Permission = AccessLevel.Allow } };
        }

        [Fact]
        public void AViewIsSavedAndReadBackWithItsColumnsSortingAndFilters()
        {
            var view = new TemplateViewMessage
            {
                SessionId = session,
                Name = "Open invoices",
                ListType = ViewType.TasksTo,
                PackageId = package,
                PageSize = 25,
                Columns = new List<ColumnAppearance> { new ColumnAppearance("FlowName", "Flow"), new ColumnAppearance("TaskTimeStarted", "Started") },
                SortConditions = new List<SortCondition> { new SortCondition("TaskTimeStarted", SortDirection.Descending) },
                FilterConditions = new List<FilterCondition> { new FilterCondition("FlowName", ListFilterOperator.StartsWith, "Invoice") }
            };
            Guid viewId = dispatcher.ExecuteSync<TemplateViewRequestResponse>("UpdateMyTemplateView", view).ListId;

            TemplateViewMessage read = dispatcher.ExecuteSync<TemplateViewMessage>("GetMyTemplateView", new GenericItemRequest<Guid> { SessionId = session, Item = viewId });
            Assert.Equal("Open invoices", read.Name);
            Assert.Equal(ViewType.TasksTo, read.ListType);
            Assert.Equal(new[] { "FlowName", "TaskTimeStarted" }, read.Columns.Select(c => c.Id));
            Assert.Equal("Started", read.Columns[1].Name);
            Assert.Equal(SortDirection.Descending, read.SortConditions.Single().Direction);
            Assert.Equal("Invoice", read.FilterConditions.Single().Value);
            Assert.Contains(dispatcher.ExecuteSync<List<TemplateViewMessage>>("GetMyTemplateViews", new TemplateViewRequestResponse { SessionId = session }), v => v.ListId == viewId);
        }

        [Fact]
        public void AChartAndAKpiOfAPackageAreSavedAndListed()
        {
            var chart = new TemplateChartMessage
            {
                SessionId = session,
                Name = "Flows by status",
                PackageId = package,
                Measure = new SeriesAppearance("FlowId"),
                Dimensions = new List<SeriesAppearance> { new SeriesAppearance("FlowStatus") { Color = "#336699" } },
                Aggregation = AggregateFunction.Count
            };
            Guid chartId = dispatcher.ExecuteSync<TemplateChartRequestResponse>("UpdateTemplateChart", chart).ChartId;
            TemplateChartMessage readChart = dispatcher.ExecuteSync<TemplateChartMessage>("GetTemplateChart", new SimpleTemplateChartRequest { SessionId = session, ChartId = chartId });
            Assert.Equal("FlowStatus", readChart.Dimensions.Single().Id);
            Assert.Equal("#336699", readChart.Dimensions.Single().Color);
            Assert.Equal(AggregateFunction.Count, readChart.Aggregation);

            var kpi = new TemplateKpiMessage
            {
                SessionId = session,
                Name = "Active flows",
                PackageId = package,
                Decimals = 1,
                Formula = new FormulaMessage { Operation = KpiOperation.Count },
                Ranges = new List<RangeMessage> { new RangeMessage { Name = "High", Bottom = 10, Color = "red" } }
            };
            Guid kpiId = dispatcher.ExecuteSync<TemplateKpiRequestResponse>("UpdateTemplateKpi", kpi).KpiId;
            TemplateKpiMessage listed = dispatcher.ExecuteSync<List<TemplateKpiMessage>>("GetTemplateKpis", new TemplateKpiRequestResponse { SessionId = session, PackageId = package }).Single();
            Assert.Equal(kpiId, listed.KpiId);
            Assert.Equal(KpiOperation.Count, listed.Formula.Operation);
            Assert.Equal(10, listed.Ranges.Single().Bottom);
            Assert.True(dispatcher.ExecuteSync<bool>("ExistsTemplateKpi", new TemplateKpiRequestResponse { SessionId = session, KpiId = kpiId }));
        }

        [Fact]
        public void ADashboardKeepsItsTwoItems()
        {
            var dashboard = new CustomDashboardWithItemsMessage
            {
                SessionId = session,
                Id = Guid.NewGuid(),
                Name = "Mine",
                Items = new List<CustomDashboardItemMessage>
                {
                    new CustomViewDashboardItemMessage { ViewId = Guid.NewGuid(), IsPersonal = true, Width = 6, Height = 4 },
                    new CustomKpiDashboardItemMessage { KpiId = Guid.NewGuid(), PositionX = 6, Width = 3, Height = 2 }
                }
            };
            dispatcher.ExecuteSync<VoidResponse>("UpdateMyCustomDashboardItems", dashboard);

            CustomDashboardWithItemsMessage read = dispatcher.ExecuteSync<CustomDashboardWithItemsMessage>("GetMyCustomDashboardWithItems", new GenericItemRequest<Guid> { SessionId = session, Item = dashboard.Id });
            Assert.Equal("Mine", read.Name);
            Assert.Equal(2, read.Items.Count);
            Assert.Equal(((CustomViewDashboardItemMessage)dashboard.Items[0]).ViewId, Assert.IsType<CustomViewDashboardItemMessage>(read.Items[0]).ViewId);
            Assert.Equal(DashboardItemType.Kpi, Assert.IsType<CustomKpiDashboardItemMessage>(read.Items[1]).ItemType);
        }

        [Fact]
        public void ALinkRestrictedToAnotherRoleIsRefusedUntilTheUsersRoleIsAllowed()
        {
            var link = new PackageLinkMessage
            {
                SessionId = session,
                Name = "Board",
                Url = "http://intranet/board/" + package,
                PackageId = package,
                Type = PackageLinkType.Custom,
                RestrictPermissions = true,
                Permissions = Allow(Guid.NewGuid())
            };
            link = dispatcher.ExecuteSync<PackageLinkMessage>("UpdatePackageLink", link);
            var byId = new GenericItemRequest<Guid> { SessionId = session, Item = link.Id };
            Assert.False(dispatcher.ExecuteSync<bool>("HasUserPermissionsToSeeLink", byId));
            Assert.False(dispatcher.ExecuteSync<bool>("HasUserPermissionsToSeeUrl", new GenericItemRequest<string> { SessionId = session, Item = link.Url }));
            Assert.Empty(dispatcher.ExecuteSync<List<PackageLinkMessage>>("GetPackageLinksRestrictedByPermissions", new SimplePackageRequestResponse { SessionId = session, PackageId = package }));

            link.SessionId = session;
            link.Permissions = Allow(AdministratorsRole);
            dispatcher.ExecuteSync<PackageLinkMessage>("UpdatePackageLink", link);
            Assert.True(dispatcher.ExecuteSync<bool>("HasUserPermissionsToSeeLink", byId));
            Assert.Single(dispatcher.ExecuteSync<List<PackageLinkMessage>>("GetPackageLinksRestrictedByPermissions", new SimplePackageRequestResponse { SessionId = session, PackageId = package }));
        }

        [Fact]
        public void AnotherUsersViewIsNotReadAsOnesOwn()
        {
            Guid viewId = dispatcher.ExecuteSync<TemplateViewRequestResponse>("UpdateTemplateView", new TemplateViewMessage { SessionId = session, Name = "Shared", PackageId = package }).ListId;
            FunctionalException refused = Assert.Throws<FunctionalException>(() => dispatcher.ExecuteSync<TemplateViewMessage>("GetMyTemplateView", new GenericItemRequest<Guid> { SessionId = session, Item = viewId }));
            Assert.EndsWith("Shared", refused.Message);
        }
    }
}
