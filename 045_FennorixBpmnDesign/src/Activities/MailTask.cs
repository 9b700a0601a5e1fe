/*
 * Defines a diagram node backed by a MailTaskConfiguration that draws itself with the shared task
 * routine and offers a two-way connector on each side, any of which may become the error route.
 * The chosen error side travels through the configuration as text. SaveConfiguration writes it
 * from the connector under the error key, and OnConfigurationLoaded restores the IsError flag from
 * it. ValidateNode combines the shared connection and error-route checks of ServiceTask with a
 * check that the To field is filled.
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
    /// Interface Control of MailTask
    /// </summary>
    [Serializable]
    [FennorixStepAttribute("9F12FFDE-20EC-4C2B-82F4-B5577EEDCCC2")]
    public class MailTask : StepDesignBase
    {
        #region Private Fields

        /// <summary>
        /// Shared by every instance of this class and filled lazily by the thumbnail getters.
        /// </summary>
        private static Bitmap _largeThumbnail, _smallThumbnail;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public MailTask()
            : base(new MailTaskConfiguration())
        {
            // All four sides allow the error flag, so the user decides which side carries it, and
            // that choice is saved by side name.
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both, true).AllowError = true;
            MinSize = new SizeF(150F, 56F);
            NodeColor = Color.FromArgb(229, 239, 169);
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
            var errorConnection = ((MailTaskConfiguration)Configuration).ErrorConnector;
            // Nothing is flagged when no error side was saved.
            if (!string.IsNullOrEmpty(errorConnection))
            {
                Connectors.GetConnector(errorConnection.ParseEnum<ConnectorLocation>()).IsError = true;
            }
        }

        public override void SaveConfiguration()
        {
            var configuration = (MailTaskConfiguration)Configuration;
            var errorConnector = Connectors["_Error"];

            // Because of the null-conditional operator, a null lookup result leaves ErrorConnector
            // null instead of throwing.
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

            // The shape is taken from result.Source. It needs an input and exactly one standard
            // output, and a flagged error connector needs exactly one outgoing connection. Two
            // flagged connectors give a single TooManyErrorConnectors error.
            ServiceTask.ValidateTaskConnections(result);
            ServiceTask.ValidateErrorConnections(result);

            var configuration = (MailTaskConfiguration)Configuration;
            // A null or empty To marks the mail as not configured; this message uses Name, while
            // the shared helpers use ShapeName.
            if (string.IsNullOrEmpty(configuration.To))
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
                // The cached bitmap is fetched again from the resources when it is null or reports
                // PixelFormat.DontCare; otherwise the same shared instance is returned.
                if (_largeThumbnail == null || (_largeThumbnail.PixelFormat == PixelFormat.DontCare))
                {
                    _largeThumbnail = Resources.MailTaskLarge;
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
                    _smallThumbnail = Resources.MailTaskSmall;
                }
                return _smallThumbnail;
            }
        }

        /// <summary>
        /// Shape description
        /// </summary>
        public override string ShapeDescription
        {
            get { return Resources.MailTaskDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.MailTask; }
        }

        public override string ShapeCategory => Resources.Activities;

        /// <summary>
        /// Construct the Windows Forms containing properties editor.
        /// </summary>
        /// <returns>The System.Windows.Forms.Form object for configure this graphic object</returns>
        public override FrmStepBase GetConfigForm()
        {
            // The editor is built without the ReadOnly flag.
            return new FrmMailTask();
        }

        #endregion
    }
}
