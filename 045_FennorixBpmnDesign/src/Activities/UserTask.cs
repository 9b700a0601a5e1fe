/*
 * Defines the BPMN user-task shape, a step whose settings live in a UserTaskConfiguration and
 * whose interface members read through to it. Any of its four corner connectors may be flagged as
 * the timeout exit. The flagged location is written to the configuration on save and restored when
 * the configuration loads. Validation combines general task checks, a count of timeout connectors
 * and their connections, and agreement between Timeout timed actions and the "_TimeOut" connector.
 * It also requires at least one final response, at least one address and a subject.
 */
using System;
using System.Drawing;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Design;
using Qframework.Common;
using Fennorix.Steps.Design.Forms;
using Fennorix.Steps.Configuration;
using Fennorix.Common;
using Fennorix.Steps.Design.Interfaces;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Design.Events;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Bpmn.Design.Activities.Forms;

namespace Fennorix.Bpmn.Design.Activities
{
	[FennorixStep("636D110F-0277-4CBB-9D81-D4EE38C9873D")]
	[Serializable]
	[ResponseWithProgress]
	public class UserTask : UserStepBase, ITimedStep, IEvaluableStep
	{
		#region Fields

		static Bitmap _largeThumbnail;
		static Bitmap _smallThumbnail;
		#endregion Fields

		#region CTOR
		public UserTask() : base(new UserTaskConfiguration())
		{
			// Each corner connector is allowed to become the timeout connector.
			Connectors.Add(this, ConnectorLocation.BottomLeft).AllowTimeOut = true;
			Connectors.Add(this, ConnectorLocation.TopLeft).AllowTimeOut = true;
			Connectors.Add(this, ConnectorLocation.BottomRight).AllowTimeOut = true;
			Connectors.Add(this, ConnectorLocation.TopRight).AllowTimeOut = true;

			this.MinSize = new SizeF(150, 56);
			NodeColor = Color.FromArgb(192, 224, 255);
		}
		#endregion CTOR

		#region Properties

		public override bool ResizeOnTextChange
		{
			get { return false; }
		}

		#endregion Properties

		#region Methods

		#region Draw
		protected override void DrawStep(Graphics g)
		{
			DrawTask(g);
		}
		#endregion Draw

		#region Init

		protected override void OnConfigurationLoaded()
		{
			// The stored string is parsed back to a ConnectorLocation, so it must match a value
			// written by SaveConfiguration. When it is empty, no connector is flagged.
			string timeoutConnector = (Configuration as UserTaskConfiguration).TimeOutConnector;
			if (string.IsNullOrEmpty(timeoutConnector) == false)
			{
				Connectors.GetConnector(timeoutConnector.ParseEnum<ConnectorLocation>()).IsTimeOut = true;
			}
		}
		#endregion Init

		#region Save
		public override void SaveConfiguration()
		{
			UserTaskConfiguration configuration = (UserTaskConfiguration)Configuration;
			Connector connector = Connectors["_TimeOut"];
			// Stores the location of the connector named "_TimeOut", or null when there is none,
			// for OnConfigurationLoaded to read back.
			configuration.TimeOutConnector = connector != null ? connector.ConnectorLocation.ToString() : null;
		}
		#endregion Save

		#region Validate
		public override ValidationResult ValidateNode()
		{
			ValidationResult validationResult = base.ValidateNode();
			ServiceTask.ValidateTaskConnections(validationResult);
            ValidateTimeOutConnections(validationResult);

			UserTaskConfiguration configuration = Configuration as UserTaskConfiguration;
			// At least one response must be final.
			if (configuration.FinalResponses.Count == 0)
			{
				validationResult.AddError(string.Format(Resources.StepMutHaveAtLeastOneFinalResponse, Name));
			}

			bool timedActionCausesTimeOutConnection = false;
			// A Timeout timed action requires the "_TimeOut" connector to have connections. If
			// there is no such action, any connections on it are reported as an error.
			foreach (TimedActionInfo timedAction in configuration.TimedActions)
			{
				if (timedAction.ActionType == ActionType.Timeout)
				{
					timedActionCausesTimeOutConnection = true;
					break;
				}
			}

			var timeOutConn = Connectors["_TimeOut"];
			if (timedActionCausesTimeOutConnection)
			{
				if (timeOutConn == null || timeOutConn.Connections.Count == 0)
					validationResult.AddError(string.Format(Resources.TaskDoesNotDefineTimeOutConnection, Name));
			}
			else if (timeOutConn != null && timeOutConn.Connections.Count > 0)
				validationResult.AddError(string.Format(Resources.TaskDoesNotDefineTimeOutAction, Name));

			// Both at least one address and a non-empty subject are required, and either missing
			// gives the same error.
			if (Addresses.Count < 1 || string.IsNullOrEmpty(((UserTaskConfiguration)Configuration).Subject))
				validationResult.AddError(string.Format(Resources.TaskNotConfigured, Name));
			return validationResult;
		}

        /// <summary>
        /// Checks the shape held in the result. More than one connector flagged as timeout is an
        /// error. A single flagged connector must have exactly one output connection, and having no
        /// flagged connector adds nothing.
        /// </summary>
        internal static void ValidateTimeOutConnections(ValidationResult validationResult)
        {
            var sourceShape = validationResult.Source;
            var timeoutConns = sourceShape.Connectors.FindAll(conn => conn.IsTimeOut);
            if (timeoutConns.Count > 1)
                validationResult.AddError(string.Format(Resources.TooManyTimeOutConnectors, sourceShape.ShapeName));
            else if (timeoutConns.Count == 1)
            {
                var numTimeoutConns = timeoutConns[0].GetOutputConnections().Count;
                if (numTimeoutConns > 1)
                    validationResult.AddError(string.Format(Resources.TooManyTimeOutConnections, sourceShape.ShapeName));
                else if (numTimeoutConns == 0)
                    validationResult.AddError(string.Format(Resources.NoTimeOutConnection, sourceShape.ShapeName));
            }
        }

		#endregion Validate

		#region Edit

		public override FrmStepBase GetConfigForm()
		{
			return new FrmUserTask();
		}
		#endregion Edit
		#endregion Methods

		#region Step Properties

		public override Bitmap StepLargeThumbnail
		{
			get
			{
				if (_largeThumbnail == null || _largeThumbnail.PixelFormat == 0)
				{
					_largeThumbnail = Resources.UserTaskLarge;
				}
				return _largeThumbnail;
			}
		}

		public override Bitmap StepThumbnail
		{
			get
			{
				if (_smallThumbnail == null || _smallThumbnail.PixelFormat == 0)
				{
					_smallThumbnail = Resources.UserTaskSmall;
				}
				return _smallThumbnail;
			}
		}

		public override string ShapeDescription
		{
			get { return Resources.UserTaskDescription; }
		}

		public override string ShapeName
		{
			get { return Resources.UserTask; }
		}

		public override string ShapeCategory
		{
			get { return Resources.Activities; }
		}

		#endregion Step Properties

		#region ITimedStep Members

		public System.Collections.Generic.List<TimedActionInfo> TimedActions
		{
			get { return ((UserTaskConfiguration)Configuration).TimedActions; }
		}

		#endregion ITimedStep Members

		#region IEvaluableStep Members

		public System.Collections.Generic.Dictionary<string, string> Responses
		{
			get { return ((UserTaskConfiguration)Configuration).Responses; }
		}

		public MultiResponseContinueBehavior ContinueBehavior
		{
			get { return ((UserTaskConfiguration)Configuration).ContinueBehavior; }
		}

		public int ContinueBehaviorNumber
		{
			get { return ((UserTaskConfiguration)Configuration).ContinueBehaviorNumber; }
		}

		public ResponsesDisplayMode ResponseRenderMode
		{
			get { return ((UserTaskConfiguration)Configuration).ResponseRenderMode; }
			set { ((UserTaskConfiguration)Configuration).ResponseRenderMode = value; }
		}

		public bool HasProgress
		{
			get
			{
				UserTaskConfiguration config = (UserTaskConfiguration)Configuration;
				// True when some responses are not final. For example, 3 responses of which 1 is
				// final gives 1 < 3, so the result is true.
				return config.FinalResponses.Count < config.Responses.Count;
			}
		}

		public bool AddResponseToComments
		{
			get { return ((UserTaskConfiguration)Configuration).AddResponseToComments; }
			set { ((UserTaskConfiguration)Configuration).AddResponseToComments = value; }
		}

		public System.Collections.Generic.Dictionary<string, bool> ResponsesRequireComment
		{
			get { return ((UserTaskConfiguration)Configuration).ResponsesRequireComment; }
		}

        public bool AllowQuickResponse
        {
            get { return ((UserTaskConfiguration)Configuration).AllowQuickResponse; }
            set { ((UserTaskConfiguration)Configuration).AllowQuickResponse = value; }
        }

        #endregion IEvaluableStep Members
    }
}
