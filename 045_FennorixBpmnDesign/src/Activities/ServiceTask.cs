/*
 * Defines the service task diagram node and hosts the connection checks that the other task nodes
 * reuse. The node carries a ServiceTaskConfiguration and has a two-way connector on each side that
 * may be flagged as the error route. It persists that side as text through SaveConfiguration and
 * OnConfigurationLoaded. ValidateNode starts from the base result, applies its two static helpers
 * and requires an integration to be chosen. The helpers are static and take the shape from
 * ValidationResult.Source, which is how the mail, formula, script, notification and async nodes
 * check their own connections with them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Design.Activities.Forms;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design;
using Fennorix.Steps.Design.Forms;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Qframework.Common;

namespace Fennorix.Bpmn.Design.Activities
{
    /// <summary>
    /// Interface Control of ServiceTask
    /// </summary>
    [Serializable]
    [FennorixStepAttribute("EC77BA3A-A703-4608-9809-38C5E39293B0")]
    public class ServiceTask : StepDesignBase
    {
        #region Private Fields

        /// <summary>
        /// Shared by every instance and filled lazily by the thumbnail getters.
        /// </summary>
        private static Bitmap _largeThumbnail, _smallThumbnail;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceTask()
            : base(new ServiceTaskConfiguration())
        {
            // Allowing the error flag on every side lets any one of them become the error
            // connector; ValidateErrorConnections enforces that at most one is flagged.
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both, true).AllowError = true;
            MinSize = new SizeF(150F, 56F);
            NodeColor = Color.FromArgb(205, 212, 162);
        }

        public override bool ResizeOnTextChange
        {
            get { return false; }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Draw the Node in a Device Context (Graphics)
        /// </summary>
        /// <param name="g">The System.Drawing.Graphics to draw the node</param>
        protected override void DrawStep(Graphics g)
        {
            DrawTask(g);
        }

        protected override void OnConfigurationLoaded()
        {
            var errorConnection = ((ServiceTaskConfiguration)Configuration).ErrorConnector;
            if (!string.IsNullOrEmpty(errorConnection))
            {
                // Parses the saved side name, such as "Left", back to ConnectorLocation.Left and
                // flags the connector found there.
                Connectors.GetConnector(errorConnection.ParseEnum<ConnectorLocation>()).IsError = true;
            }
        }

        public override void SaveConfiguration()
        {
            var configuration = (ServiceTaskConfiguration) Configuration;
            var errorConnector = Connectors["_Error"];

            // A null lookup result stores null, so the next load flags no connector.
            configuration.ErrorConnector = errorConnector?.ConnectorLocation.ToString();
        }

        #endregion

        #region Properties + Methods

        /// <summary>
        /// Validateion method. When overriden in a child classe, stores validation errors depending on configuration parameters
        /// </summary>
        /// <returns><see cref="ValidationResult" /> object containing validation errors</returns>
        public override ValidationResult ValidateNode()
        {
            var result = base.ValidateNode();

            ValidateTaskConnections(result);
            ValidateErrorConnections(result);

            var configuration = (ServiceTaskConfiguration) Configuration;
            // An empty IntegrationId means no integration has been picked; this error is added
            // alongside any connection errors rather than replacing them.
            if (configuration.IntegrationId == Guid.Empty)
            {
                result.AddError(string.Format(Resources.TaskNotConfigured, Name));
            }

            return result;
        }

        /// <summary>
        /// Counts the inputs and standard outputs of result.Source and checks both rules
        /// independently. With 0 inputs and 2 outputs the node gets both TaskMissingConnections and
        /// TaskHasTooManyConnections; with 1 input and 1 output it gets neither.
        /// </summary>
        internal static void ValidateTaskConnections(ValidationResult validationResult)
        {
            var shape = validationResult.Source; 
            var inputConnections = shape.GetInputConnections().Count;
            var outputConnections = shape.GetStandardOutputConnections().Count;
            if (inputConnections == 0 || outputConnections == 0)
            {
                validationResult.AddError(string.Format(Resources.TaskMissingConnections, shape.ShapeName));
            }
            if (outputConnections > 1)
            {
                validationResult.AddError(string.Format(Resources.TaskHasTooManyConnections, shape.ShapeName));
            }
        }

        /// <summary>
        /// Collects the connectors flagged IsError. Two or more give one TooManyErrorConnectors
        /// error, and their connections are not inspected. Exactly one flagged connector must have
        /// exactly one outgoing connection. With none flagged nothing is added, so an error route
        /// is optional.
        /// </summary>
        internal static void ValidateErrorConnections(ValidationResult validationResult)
        {
            var shape = validationResult.Source; 
            var errorConnectors = shape.Connectors.FindAll(conn => conn.IsError);
            if (errorConnectors.Count > 1)
            {
                validationResult.AddError(string.Format(Resources.TooManyErrorConnectors, shape.ShapeName));
            }
            else if (errorConnectors.Count == 1)
            {
                var outputConnectionCount = errorConnectors[0].GetOutputConnections().Count;
                if (outputConnectionCount > 1)
                {
                    validationResult.AddError(string.Format(Resources.TooManyErrorConnections, shape.ShapeName));
                }
                else if (outputConnectionCount == 0)
                {
                    validationResult.AddError(string.Format(Resources.NoErrorConnection, shape.ShapeName));
                }
            }
        }

        /// <summary>
        /// Construct the Windows Forms containing properties editor.
        /// </summary>
        /// <returns>The System.Windows.Forms.Form object for configure this graphic object</returns>
        public override FrmStepBase GetConfigForm()
        {
            // The node's ReadOnly flag is passed to the editor.
            return new FrmServiceTask(ReadOnly);
        }

        /// <summary>
        /// Bitmap for large toolbox representation
        /// </summary>
        public override Bitmap StepLargeThumbnail
        {
            get
            {
                // The static bitmap is replaced from the resources when it is null or reports
                // PixelFormat.DontCare, and every instance then shares it.
                if (_largeThumbnail == null || (_largeThumbnail.PixelFormat == PixelFormat.DontCare))
                {
                    _largeThumbnail = Resources.ServiceTaskLarge;
                }
                return _largeThumbnail;
            }
        }

        /// <summary>
        /// Bitmap for toolbox representation
        /// </summary>
        public override Bitmap StepThumbnail
        {
            get
            {
                if (_smallThumbnail == null || (_smallThumbnail.PixelFormat == PixelFormat.DontCare))
                {
                    _smallThumbnail = Resources.ServiceTaskSmall;
                }
                return _smallThumbnail;
            }
        }

        /// <summary>
        /// Shape description
        /// </summary>
        public override string ShapeDescription
        {
            get { return Resources.ServiceTaskDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.ServiceTask; }
        }

        public override string ShapeCategory => Resources.Activities;

        #endregion
    }
}
