using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime.StepExecutionPoints;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Base of every step the engine runs. The engine makes the step from its template step's
    /// class, loads its configuration, runs Execute (or EvaluateWait on a waiting thread) and
    /// follows the connection returned; a null connection leaves the thread where it is.
    /// </summary>
    public abstract partial class StepBase
    {
        protected StepBase()
        {
        }

        protected StepBase(StepConfigBase configuration)
        {
            Configuration = configuration;
        }

        public StepConfigBase Configuration { get; set; }

        /// <summary>
        /// The action the engine runs the step under (for tracing).
        /// </summary>
        public Guid ActionId { get; set; }

        public DataAccessContext ReadContext { get; set; }

        public DataAccessContext WriteContext { get; set; }

        public decimal CurrentExecutionPoints { get; protected set; }

        public bool EvaluatePointsOnStepExecution { get; protected set; } = true;

        /// <summary>
        /// Points added for each second the step runs.
        /// </summary>
        public decimal VariableExecutionPointsPerSecond { get; protected set; }

        public virtual bool AllowsGuests
        {
            get { return false; }
        }

        public abstract FlowStepConnection Execute(FlowThread thread, Guid tenantId);

        /// <summary>
        /// Evaluates a waiting thread again; a step that does not wait just runs.
        /// </summary>
        public virtual FlowStepConnection EvaluateWait(FlowThread thread, Guid tenantId)
        {
            return Execute(thread, tenantId);
        }

        public virtual List<GuestActionType> GetGuestActions(FlowThread thread)
        {
            return new List<GuestActionType>();
        }

        public virtual void Rollback(FlowThread thread, SessionInfo sessionInfo)
        {
        }

        public virtual decimal GetExecutionPoints(bool isGuestExecution)
        {
            return CurrentExecutionPoints;
        }

        protected virtual void SetExecutionPoints(StepConfigBase configuration)
        {
        }

        protected virtual void SetExecutionPoints(StepConfigBase configuration, IStepExecutionPoints stepExecutionPoints)
        {
            SetExecutionPoints(configuration);
        }

        /// <summary>
        /// Reads the step's configuration from the XML its template step stores, into the type
        /// the step made in its constructor, and sets the step's execution points.
        /// </summary>
        public void LoadConfiguration(string configurationXml, IStepExecutionPoints stepExecutionPoints)
        {
            if (!string.IsNullOrEmpty(configurationXml) && Configuration != null)
            {
                var serializer = new XmlSerializer(Configuration.GetType());
                using (var reader = new StringReader(configurationXml))
                {
                    Configuration = (StepConfigBase)serializer.Deserialize(reader);
                }
            }
            if (stepExecutionPoints != null)
                SetExecutionPoints(Configuration, stepExecutionPoints);
            else
                SetExecutionPoints(Configuration);
        }

        /// <summary>
        /// Marks the thread's current step as running.
        /// </summary>
        protected void BeginExecute(FlowThread thread)
        {
            if (thread.CurrentStep != null)
                thread.CurrentStep.StepStatus = StepStatus.OnProgress;
        }

        /// <summary>
        /// Marks the thread's current step as ended.
        /// </summary>
        protected void EndExecute(FlowThread thread)
        {
            if (thread.CurrentStep != null)
                thread.CurrentStep.StepStatus = StepStatus.Ended;
        }
    }
}
