/*
 * Point costs per step kind for tenants on consumption licensing, as fixed constants. Compared
 * with the user-based table, most member-facing steps here carry a cost, while guest, integration
 * and script values are the same in both.
 */
namespace Fennorix.Steps.RunTime.StepExecutionPoints
{
    public class ConsumptionBasedStepExecutionPoints : IStepExecutionPoints
    {
        /// <summary>
        /// Created lazily without locking. The class holds no state, so two racing threads each
        /// getting their own instance changes no value.
        /// </summary>
        private static IStepExecutionPoints instance = null;
        public static IStepExecutionPoints Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ConsumptionBasedStepExecutionPoints();
                }
                return instance;
            }
        }

        #region IStepExecutionPoints Members

        /// <summary>
        /// Interactive tasks, notifications, call activities, sub-processes, formulas, mail, bots,
        /// timers and gateways all cost points here, but nothing in the user-based table.
        /// </summary>
        public decimal InteractiveTaskInitial
        {
            get { return 3.0m; }
        }

        public decimal UserNotificationInitial
        {
            get { return 4.0m; }
        }

        public decimal CallActivityInitial
        {
            get { return 5.0m; }
        }

        public decimal SubProcessInitial
        {
            get { return 2.0m; }
        }

        public decimal FormulaTaskInitial
        {
            get { return 2.0m; }
        }

        public decimal SendMailInitial
        {
            get { return 4.0m; }
        }

        public decimal BotExecutionInitial
        {
            get { return 2.0m; }
        }

        /// <summary>
        /// Intermediate and end events cost nothing in both tables.
        /// </summary>
        public decimal IntermediateEventInitial
        {
            get { return 0.0m; }
        }

        public decimal EndEventInitial
        {
            get { return 0.0m; }
        }

        public decimal TimerIntermediateEventInitial
        {
            get { return 2.0m; }
        }

        public decimal GatewayInitial
        {
            get { return 2.0m; }
        }

        public decimal ArtifactsInitial
        {
            get { return 0m; }
        }

        public decimal InteractiveTaskResponse
        {
            get { return 2.0m; }
        }

        /// <summary>
        /// A guest's task response costs 20, ten times the 2.0 of a member's response.
        /// </summary>
        public decimal InteractiveGuestTaskResponse
        {
            get { return 20.0m; }
        }

        public decimal BuiltInIntegrationExecutionInitial
        {
            get { return 10.0m; }
        }

        public decimal BuiltInIntegrationExecutionVariablePerSecond
        {
            // The per-second integration value is zero in both tables, so only the flat 10.0
            // differs from zero.
            get { return 0.0m; }
        }

        public decimal WelsatoInitial
        {
            get { return 0.0m; }
        }

        public decimal ScriptExecutionInitial
        {
            get { return 1.0m; }
        }

        public decimal ScriptExecutionVariablePerSecond
        {
            // The same 1.0 and 0.1 script values appear in the user-based table.
            get { return 0.1m; }
        }

        public decimal StartProcessInitial
        {
            get { return 10.0m; }
        }

        public decimal StartGuestProcessInitial
        {
            // A guest process start costs 20, twice the 10 of a member start.
            get { return 20.0m; }
        }

        #endregion
    }
}
