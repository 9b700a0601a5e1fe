/*
 * Defines a diagram node that carries an AsyncServiceTaskConfiguration, draws itself with the
 * shared task drawing routine and has a connector on each of its four sides, any of which may be
 * chosen as the time-out route. The configuration records that choice as a side name.
 * SaveConfiguration writes the side of the connector found under the time-out key, and
 * OnConfigurationLoaded flags the connector on that side again, so a save followed by a load keeps
 * the route. ValidateNode adds the shared task-node connection checks to the base result and
 * requires a bot to be set.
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
    /// Interface Control of AsyncServiceTask
    /// </summary>
    [Serializable]
    [FennorixStepAttribute("CD494E22-3198-4E36-A473-F454D0DEB1D1")]
    public class AsyncServiceTask : StepDesignBase
    {
        #region Private Fields

        /// <summary>
        /// Shared by every instance of this class; the thumbnail getters fill them lazily from the
        /// resources.
        /// </summary>
        private static Bitmap _largeThumbnail, _smallThumbnail;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AsyncServiceTask()
            : base(new AsyncServiceTaskConfiguration())
        {
            // Each side both accepts and starts connections and may be made the time-out
            // connector, so the user can pick any side for that route.
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both, true).AllowTimeOut = true;
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both, true).AllowTimeOut = true;
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both, true).AllowTimeOut = true;
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both, true).AllowTimeOut = true;
            MinSize = new SizeF(150F, 56F);
            NodeColor = Color.FromArgb(200, 220, 180);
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
            var TimeOutConnection = ((AsyncServiceTaskConfiguration)Configuration).TimeOutConnector;
            // A null or empty value means no time-out side was saved, so no connector is flagged.
            if (!string.IsNullOrEmpty(TimeOutConnection))
            {
                Connectors.GetConnector(TimeOutConnection.ParseEnum<ConnectorLocation>()).IsTimeOut = true;
            }
        }

        public override void SaveConfiguration()
        {
            var configuration = (AsyncServiceTaskConfiguration)Configuration;
            var TimeOutConnector = Connectors["_TimeOut"];

            // When no connector is found under the time-out key, the null-conditional stores null,
            // which the load step then treats as having no time-out side.
            configuration.TimeOutConnector = TimeOutConnector?.ConnectorLocation.ToString();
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

            // Both helpers read the shape from result.Source, so they check this node although
            // they live on other classes. ValidateTaskConnections requires at least one input and
            // exactly one standard output, and the time-out check comes from UserTask.
            ServiceTask.ValidateTaskConnections(result);
            UserTask.ValidateTimeOutConnections(result);

            var configuration = (AsyncServiceTaskConfiguration)Configuration;
            // An empty Guid means no bot has been selected yet; the error names the node by Name
            // rather than ShapeName.
            if (configuration.BotId == Guid.Empty)
            {
                result.AddError(string.Format(Resources.TaskNotConfigured, Name));
            }

            return result;
        }

        /// <summary>
        /// Bitmap for large toolbox representation
        /// </summary>
        public override Bitmap StepLargeThumbnail
        {
            get
            {
                // The cached bitmap is fetched again when it is null or reports
                // PixelFormat.DontCare; otherwise the same instance is returned to every caller.
                if (_largeThumbnail == null || (_largeThumbnail.PixelFormat == PixelFormat.DontCare))
                {
                    _largeThumbnail = Resources.AsyncServiceTaskLarge;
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
                    _smallThumbnail = Resources.AsyncServiceTaskSmall;
                }
                return _smallThumbnail;
            }
        }

        /// <summary>
        /// Shape description
        /// </summary>
        public override string ShapeDescription
        {
            get { return Resources.AsyncServiceTaskDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.AsyncServiceTask; }
        }

        public override string ShapeCategory => Resources.Activities;

        /// <summary>
        /// Construct the Windows Forms containing properties editor.
        /// </summary>
        /// <returns>The System.Windows.Forms.Form object for configure this graphic object</returns>
        public override FrmStepBase GetConfigForm()
        {
            // The editor receives the node's ReadOnly flag.
            return new FrmAsyncServiceTask(ReadOnly);
        }

        #endregion
    }
}
