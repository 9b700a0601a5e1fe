using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Design.Activities.Forms;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design;
using Fennorix.Steps.Design.Forms;
using Fennorix.Steps.Design.Interfaces;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Qframework.Common;

namespace Fennorix.Bpmn.Design.Activities
{
    /// <summary>
    /// Interface Control of UserNotificationTask
    /// </summary>
    [Serializable]
    [ReadOnlyStep]
    [FennorixStepAttribute("F5CE371D-10E6-4A60-AA7A-8B156C073842")]
    public class UserNotificationTask : UserStepBase
    {
        #region Private Fields

        /// <summary>
        /// Cached per class and shared by every instance, so all notification shapes hand out the
        /// same Bitmap objects.
        /// </summary>
        private static Bitmap _largeThumbnail, _smallThumbnail;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public UserNotificationTask()
            : base(new UserNotificationTaskConfiguration())
        {
            // Plain incoming and outgoing connectors that allow neither an error nor a time-out route, so only
            // the standard connection rules apply.
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both, true);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both, true);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both, true);
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both, true);
            // Minimum size is 150 by 56, and the shape does not resize when its text changes.
            MinSize = new SizeF(150F, 56F);
            NodeColor = Color.FromArgb(208, 242, 240);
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

        #endregion

        #region Properties + Methods

        /// <summary>
        /// Validateion method. When overriden in a child classe, stores validation errors depending on configuration parameters
        /// </summary>
        /// <returns><see cref="ValidationResult" /> object containing validation errors</returns>
        public override ValidationResult ValidateNode()
        {
            var result = base.ValidateNode();

            // Has no error connector rules, so only the input and output checks are run.
            ServiceTask.ValidateTaskConnections(result);

            var configuration = (UserNotificationTaskConfiguration)Configuration;
            // Unconfigured if no address is set or the subject is null or empty; both are needed.
            if ( (Addresses.Count < 1) || (string.IsNullOrEmpty(configuration.Subject) ) )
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
                // A cached bitmap whose PixelFormat is DontCare is reloaded, as it is when null.
                if (_largeThumbnail == null || (_largeThumbnail.PixelFormat == PixelFormat.DontCare))
                {
                    _largeThumbnail = Resources.UserNotificationTaskLarge;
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
                    _smallThumbnail = Resources.UserNotificationTaskSmall;
                }
                return _smallThumbnail;
            }
        }

        /// <summary>
        /// Shape description
        /// </summary>
        public override string ShapeDescription
        {
            get { return Resources.UserNotificationTaskDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.UserNotificationTask; }
        }

        public override string ShapeCategory => Resources.Activities;

        /// <summary>
        /// Construct the Windows Forms containing properties editor.
        /// </summary>
        /// <returns>The System.Windows.Forms.Form object for configure this graphic object</returns>
        public override FrmStepBase GetConfigForm()
        {
            return new FrmUserNotificationTask();
        }

        #endregion
    }
}
