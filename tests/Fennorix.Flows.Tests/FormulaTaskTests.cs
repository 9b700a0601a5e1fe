using System;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.RunTime.Activities;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Steps.Configuration.Formula;
using Xunit;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// A formula task run as the engine runs it, on a flow held in memory.
    /// </summary>
    public class FormulaTaskTests
    {
        /// <summary>
        /// The target starts with a value so that the test shows it is cleared, not merely left as
        /// it was.
        /// </summary>
        [Fact]
        public void CopyOfADateFieldWithNoValueYetGoesOnAndLeavesTheTargetEmpty()
        {
            var flow = new Flow(Guid.NewGuid());
            var due = new FlowData(flow, new TemplateData(Guid.NewGuid()) { Name = "Due", DataType = typeof(DateTime) });
            var reminder = new FlowData(flow, new TemplateData(Guid.NewGuid()) { Name = "Reminder", DataType = typeof(DateTime) }) { Value = "2026-03-01" };
            flow.Data.Add(due);
            flow.Data.Add(reminder);
            var configuration = new FormulaTaskConfiguration();
            // A single operand with no operator: the copy of Due into Reminder.
            configuration.Operations.Add(new Operation
            {
                ReturnValue = reminder.DataId,
                Operator = FormulaOperator.Unknown,
                FirstOperand = new Operand { ItemType = FormulaItemType.Field, ItemId = due.DataId }
            });
            var thread = new FlowThread { Flow = flow, CurrentStep = new FlowStep { Name = "Copy" } };

            // A non-null connection means the flow goes on past this step instead of stopping on
            // the empty source.
            FlowStepConnection connection = new FormulaTask { Configuration = configuration }.Execute(thread, Guid.NewGuid());

            Assert.NotNull(connection);
            // The target becomes an empty string, not null.
            Assert.Equal(string.Empty, reminder.Value);
        }
    }
}
