/*
 * Design-time node for an inclusive gateway. It draws a circle marker and keeps an
 * InclusiveGatewayConfiguration that can hold divergence data, convergence data, or neither,
 * depending on Behavior. SaveConfiguration fills in the section matching Behavior and clears the
 * other, so after a save at most one is set. GetConfigForm picks the editing form from the number
 * of connections and creates the matching section first, so the form has something to edit.
 * Thumbnails are cached in static fields shared by every instance.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Fennorix.Bpmn.Configuration.Gateways;
using Fennorix.Bpmn.Design.Gateways;
using Fennorix.Bpmn.Design.Gateways.Forms;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Common;
using Fennorix.Steps.Design;
using Fennorix.Steps.Design.Forms;
using Qframework.Common;
using Qframework.Common.Forms;
using Fennorix.Application.Bpm.BusinessLayer;
using Fennorix.Common.Messages;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Qframework.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Design.Gateways
{
    [Serializable]
    [FennorixStep("FDC90524-A634-49CA-8547-6962EE673AC7")]
    public class InclusiveGateway : Gateway
    {
        #region constructor

        public InclusiveGateway()
            : 
            base(new InclusiveGatewayConfiguration())
        {
            // All four sides may carry the default connector, as a diverging inclusive gateway
            // uses one.
            this.Connectors.GetConnector(ConnectorLocation.Right).AllowDefault = true;
            this.Connectors.GetConnector(ConnectorLocation.Top).AllowDefault = true;
            this.Connectors.GetConnector(ConnectorLocation.Left).AllowDefault = true;
            this.Connectors.GetConnector(ConnectorLocation.Bottom).AllowDefault = true;
            NodeColor = Color.FromArgb(255, 255, 128);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Draws a centred circle whose stroke stays inside the marker area. The inset adds half
        /// the pen width, because the pen straddles the path. For m = min(Height, Width) = 40: pen
        /// 4, coef 8 + 2 = 10, diameter 40 - 20 = 20. The stroke's outer edge then spans 24, the
        /// same extent as the other gateway markers.
        /// </summary>
        protected override void DrawMarker(Graphics g)
        {
            var lineWidth = Math.Min(Height, Width) * 0.1f;
            var coef = Math.Min(Height, Width) * 0.1f * 2 + lineWidth / 2;
            float size = Math.Min(Height, Width) - coef * 2;
            using (var p = new Pen(MarkerColor, lineWidth))
            {
                g.DrawEllipse(p,
                              Rectangle.Left + (Rectangle.Width - size) / 2,
                              Rectangle.Top + (Rectangle.Height - size) / 2,
                              size, size);
            }
        }

        /// <summary>
        /// The default connector only matters when diverging, so SetDefaultConnector is called only
        /// then.
        /// </summary>
        protected override void OnConfigurationLoaded()
        {
            InclusiveGatewayConfiguration config = Configuration as InclusiveGatewayConfiguration;
            if (config.Behavior == GatewayBehavior.Diverging)
            {
                SetDefaultConnector(config);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// The three branches keep exactly the section Behavior needs. Diverging: divergence is
        /// rebuilt from connections and the default connector. Converging: convergence is ensured.
        /// Anything else: both are cleared.
        /// </summary>
        public override void SaveConfiguration()
        {
            base.SaveConfiguration();
            InclusiveGatewayConfiguration config = Configuration as InclusiveGatewayConfiguration;
            if (config.Behavior == GatewayBehavior.Diverging)
            {
                config.ConvergenceConfiguration = null;
                if (config.DivergenceConfiguration == null)
                {
                    config.DivergenceConfiguration = new GatewayDivergenceConfiguration();
                }
                GatewayDivergenceConfiguration gdc = config.DivergenceConfiguration;
                // The returned list replaces the stored conditions.
                gdc.EvaluationConditions = RefreshEvaluationConditions(gdc.EvaluationConditions);
                // "_Default" yields the default connector or null; its side is saved by name, e.g.
                // "Bottom", or null if none.
                Connector defaultConnector = Connectors["_Default"];
                gdc.DefaultConnector = defaultConnector == null ? null : defaultConnector.ConnectorLocation.ToString();
            }
            else if (config.Behavior == GatewayBehavior.Converging)
            {
                config.DivergenceConfiguration = null;
                if (config.ConvergenceConfiguration == null)
                {
                    config.ConvergenceConfiguration = new GatewayConvergenceConfiguration();
                }
            }
            else
            {
                config.ConvergenceConfiguration = null;
                config.DivergenceConfiguration = null;
            }
        }

        /// <summary>
        /// Only the default-connector check is added to the base validation; conditions are not
        /// checked here.
        /// </summary>
        public override ValidationResult ValidateNode()
        {
            var validationResult = base.ValidateNode();
            ValidateDefaultConnector(validationResult);
            return validationResult;
        }

        /// <summary>
        /// Cached statically for all instances; reloaded when null or its PixelFormat reads
        /// DontCare.
        /// </summary>
        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (_largeThumbnail == null || _largeThumbnail.PixelFormat == PixelFormat.DontCare)
                {
                    _largeThumbnail = Resources.InclusiveGatewayLarge;
                }
                return _largeThumbnail;
            }
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                if (_smallThumbnail == null || _smallThumbnail.PixelFormat == PixelFormat.DontCare)
                {
                    _smallThumbnail = Resources.InclusiveGatewaySmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.InclusiveGatewayDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.InclusiveGateway; }
        }

        public override string ShapeCategory
        {
            get { return Resources.Gateways; }
        }

        /// <summary>
        /// Outgoing count is tested first, so a gateway with 2 inputs and 2 outputs gets the
        /// divergence form. Only with at most one output and more than one input does it get the
        /// convergence form; otherwise it gets the basic form.
        /// </summary>
        public override FrmStepBase GetConfigForm()
        {
            InclusiveGatewayConfiguration config = Configuration as InclusiveGatewayConfiguration;
            if (GetOutputConnections().Count > 1)
            {
                if (config.DivergenceConfiguration == null)
                {
                    config.DivergenceConfiguration = new GatewayDivergenceConfiguration();
                }
                return new FrmGatewayDivergence();
            }
            else if (GetInputConnections().Count > 1)
            {
                if (config.ConvergenceConfiguration == null)
                {
                    config.ConvergenceConfiguration = new GatewayConvergenceConfiguration();
                }
                return new FrmGatewayConvergence();
            }
            return new FrmGatewayBasic();
        }

        /// <summary>
        /// Remaps condition targets and queries through guidCopyManager, and replaces each
        /// SelectedConnections id in place by index, keeping order and count.
        /// </summary>
        public override void ChangeStepConfigurationIds(Qframework.Common.GuidCopyManager guidCopyManager)
        {
            InclusiveGatewayConfiguration config =
                     Configuration as InclusiveGatewayConfiguration;

            if (null != config.DivergenceConfiguration)
            {
                foreach (GatewayConditionConfiguration condition in config.DivergenceConfiguration.EvaluationConditions)
                {
                    condition.NextConnection = guidCopyManager.GetCopiedId(condition.NextConnection);
                    condition.NextStep = guidCopyManager.GetCopiedId(condition.NextStep);
                    condition.Query.ChangeStepConfigurationIds(guidCopyManager);
                }
            }

            if (null != config.ConvergenceConfiguration)
            {
                GatewayConvergenceConfiguration gcc = config.ConvergenceConfiguration;
                for (int i = 0; i < gcc.SelectedConnections.Count; ++i)
                {
                    gcc.SelectedConnections[i] = guidCopyManager.GetCopiedId(gcc.SelectedConnections[i]);
                }
            }
        }

        #endregion

        public override string HelpKeyword
        {
            get { return "Bpmn_Gateways_Inclusive"; }
        }

        #region private fields

        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;

        #endregion
    }
}
