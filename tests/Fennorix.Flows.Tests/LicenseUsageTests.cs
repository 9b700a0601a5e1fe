using System;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Statistics;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Xunit;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// The system administrator's statistics of a flow's run: its start, its responded task and the
    /// execution points its steps stored as they ran, under its version's name.
    /// </summary>
    [Collection("Host")]
    public class LicenseUsageTests
    {
        [Fact]
        public void AFlowRunCountsItsStartItsRespondedTaskAndItsStepsPointsUnderItsVersionName()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            // Other tests in the Host collection share the same store, so the counts are read
            // before the run and the test checks only the increase.
            int started = FlowRunTests.Run(id => new LicenseUsageAction(id).GetStartedFlowsHistory(null)).Sum(month => month.Count);
            int responded = FlowRunTests.Run(id => new LicenseUsageAction(id).GetRespondedTasksHistory(null)).Sum(month => month.Count);

            FlowResponse flow = FlowRunTests.Start(version, "150");
            FlowRunTests.Respond(flow.FlowId, FlowRunTests.WaitingTask(flow.FlowId), "OK");
            // Processing the queued threads runs the steps after the response, so their points are
            // stored before they are read.
            FlowRunTests.Run(id => new EngineAction(id).ProcessQueuedThreads());

            // Only this template's rows, since the store holds other templates' points too.
            var points = FlowRunTests.Run(id => new LicenseUsageAction(id).GetTemplatePointsUsage(null, PointUsageAggregation.Day, true)).Where(day => day.TemplateId == version.TemplateId).ToList();
            Assert.Equal(started + 1, FlowRunTests.Run(id => new LicenseUsageAction(id).GetStartedFlowsHistory(null)).Sum(month => month.Count));
            Assert.Equal(responded + 1, FlowRunTests.Run(id => new LicenseUsageAction(id).GetRespondedTasksHistory(null)).Sum(month => month.Count));
            Assert.True(points.Last().Points > 0);
            Assert.Equal("Review", points.Last().TemplateVersionName);
            // The day total read with the last argument true must equal the sum of the same
            // template's entries read with it false.
            Assert.Equal(points.Last().Points, FlowRunTests.Run(id => new LicenseUsageAction(id).GetTemplatePointsUsage(null, PointUsageAggregation.Day, false))
                .Where(day => day.TemplateId == version.TemplateId).Sum(day => day.Points));
        }
    }
}
