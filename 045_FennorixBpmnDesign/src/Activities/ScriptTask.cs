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
    /// Interface Control of ScriptTask
    /// </summary>
    [Serializable]
    [FennorixStepAttribute("801E43E4-EAC0-4749-ADEC-147C9E5A8C24")]
    public class ScriptTask : StepDesignBase
    {
        #region Private Fields

        /// <summary>
        /// Cached per class and shared by every instance, so all shapes of this type hand out the
        /// same Bitmap objects.
        /// </summary>
        private static Bitmap _largeThumbnail, _smallThumbnail;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ScriptTask()
            : base(new ScriptTaskConfiguration())
        {
            // Each of the four sides is an incoming and outgoing connector, and any one of them may be marked
            // as the error connector.
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both, true).AllowError = true;
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both, true).AllowError = true;
            // The shape never grows below 150 by 56, and it keeps its size when the text changes
            // because ResizeOnTextChange is false.
            MinSize = new SizeF(150F, 56F);
            NodeColor = Color.FromArgb(246, 255, 215);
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
            // The error connector is stored by the name of its side, for example "Bottom", and is
            // parsed back into a ConnectorLocation here.
            var errorConnection = ((ScriptTaskConfiguration) Configuration).ErrorConnector; 
            // A null or empty value means no error connector was saved, so every connector stays a
            // normal one.
            if (!string.IsNullOrEmpty(errorConnection))
            {
                Connectors.GetConnector(errorConnection.ParseEnum<ConnectorLocation>()).IsError = true;
            }
        }

        public override void SaveConfiguration()
        {
            var configuration = (ScriptTaskConfiguration) Configuration;
            // The "_Error" lookup gives null when no connector is marked, and the null-conditional
            // then stores null, which clears any side saved before.
            var errorConnector = Connectors["_Error"];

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

            // Uses the shared rules from ServiceTask: at least one input, exactly one standard
            // output and at most one error connector with one link.
            ServiceTask.ValidateTaskConnections(result);
            ServiceTask.ValidateErrorConnections(result);
            return result;
        }

        /// <summary>
        /// Construct the Windows Forms containing properties editor.
        /// </summary>
        /// <returns>The System.Windows.Forms.Form object for configure this graphic object</returns>
        public override FrmStepBase GetConfigForm()
        {
            return new FrmScriptTask();
        }

        /// <summary>
        /// Bitmap for large toolbox representation
        /// </summary>
        public override Bitmap StepLargeThumbnail
        {
            get
            {
                // A bitmap whose PixelFormat reads DontCare is taken as unusable and is reloaded
                // from resources, as it is when null.
                if (_largeThumbnail == null || (_largeThumbnail.PixelFormat == PixelFormat.DontCare))
                {
                    _largeThumbnail = Resources.ScriptTaskLarge;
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
                    _smallThumbnail = Resources.ScriptTaskSmall;
                }
                return _smallThumbnail;
            }
        }

        /// <summary>
        /// Shape description
        /// </summary>
        public override string ShapeDescription
        {
            get { return Resources.ScriptTaskDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.ScriptTask; }
        }

        public override string ShapeCategory => Resources.Activities;

        #endregion
    }
}
