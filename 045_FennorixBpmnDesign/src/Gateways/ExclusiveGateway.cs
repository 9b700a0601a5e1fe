/*
 * Design-time node for an exclusive gateway. It draws an X marker, keeps its
 * ExclusiveGatewayConfiguration in step with the diagram, validates it and picks the editing form.
 * SaveConfiguration copies the current outgoing conditions and the connector flagged "_Default"
 * into DivergenceConfiguration. ValidateNode then requires either a default connector or a
 * non-void condition toward a connected step. Divergence data is kept only while Behavior is
 * Diverging. Thumbnails are cached in static fields shared by every instance.
 */
using System;
using System.Collections.Generic;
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
using Fennorix.Steps.Configuration.Evaluation;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Qframework.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages;
using System.Linq;

namespace Fennorix.Bpmn.Design.Gateways
{
    [Serializable]
    [FennorixStep("4FADFE9D-4DED-411A-9B7E-5B6A9401D073")]
    public class ExclusiveGateway : Gateway
    {
        #region constructor

        /// <summary>
        /// Every side connector may be marked default, so the default outgoing path can leave from
        /// any side.
        /// </summary>
        public ExclusiveGateway()
            : 
            base(new ExclusiveGatewayConfiguration())
        {
            this.Connectors.GetConnector(ConnectorLocation.Right).AllowDefault = true;
            this.Connectors.GetConnector(ConnectorLocation.Top).AllowDefault = true;
            this.Connectors.GetConnector(ConnectorLocation.Left).AllowDefault = true;
            this.Connectors.GetConnector(ConnectorLocation.Bottom).AllowDefault = true;
            NodeColor = Color.FromArgb(255, 255, 224);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Draws the X as two diagonals through the centre, scaled from the shorter side m: pen
        /// 0.1m, inset coef 0.2m, half-extent size = ((m - 2coef)/2)/√2, so each diagonal is m -
        /// 2coef long. For m = 40: pen 4, coef 8, (40 - 16)/2 = 12, size = √(144/2) ≈ 8.49, giving
        /// diagonals of 24.
        /// </summary>
        protected override void DrawMarker(Graphics g)
        {
            var lineWidth = Math.Min(Height, Width) * 0.1f;
            var coef = Math.Min(Height, Width) * 0.1f * 2;
            var size = (float)Math.Sqrt(Math.Pow((Math.Min(Height, Width) - coef * 2) / 2, 2) / 2);
            using (var p = new Pen(MarkerColor, lineWidth))
            {
                // Bottom - Height/2 is the centre Y, so both ends lie size away from the centre on
                // each axis.
                g.DrawLine(p,
                           Rectangle.Left + Rectangle.Width / 2 - size,
                           Rectangle.Top + Rectangle.Height / 2 - size,
                           Rectangle.Left + Rectangle.Width / 2 + size,
                           Rectangle.Bottom - Rectangle.Height / 2 + size);
                g.DrawLine(p,
                           Rectangle.Left + Rectangle.Width / 2 - size,
                           Rectangle.Bottom - Rectangle.Height / 2 + size,
                           Rectangle.Right - Rectangle.Width / 2 + size,
                           Rectangle.Top + Rectangle.Height / 2 - size);
            }
        }

        /// <summary>
        /// Only a diverging gateway gets SetDefaultConnector, called with the loaded configuration.
        /// </summary>
        protected override void OnConfigurationLoaded()
        {
            ExclusiveGatewayConfiguration config = Configuration as ExclusiveGatewayConfiguration;
            if (config.Behavior == GatewayBehavior.Diverging)
            {
                SetDefaultConnector(config);
            }
        }

        #endregion

        #region public methods

        public override void SaveConfiguration()
        {
            // Base state is saved first, and the divergence data below is then rebuilt.
            base.SaveConfiguration();
            ExclusiveGatewayConfiguration config = Configuration as ExclusiveGatewayConfiguration;
            if (config.Behavior == GatewayBehavior.Diverging)
            {
                // Created on demand, e.g. after the behavior was switched to Diverging.
                if (config.DivergenceConfiguration == null)
                {
                    config.DivergenceConfiguration = new GatewayDivergenceConfiguration();
                }
                GatewayDivergenceConfiguration gdc = config.DivergenceConfiguration;
                gdc.EvaluationConditions = RefreshEvaluationConditions(gdc.EvaluationConditions);
                // The default connector is looked up under "_Default". If there is none, the
                // result is null and DefaultConnector is stored as null; otherwise the connector's
                // side is stored by name, e.g. "Right".
                Connector defaultConnector = Connectors["_Default"];
                gdc.DefaultConnector = defaultConnector == null ? null : defaultConnector.ConnectorLocation.ToString();
            }
            else
            {
                // Any behavior other than Diverging keeps no divergence data.
                config.DivergenceConfiguration = null;
            }
        }

        /// <summary>
        /// Base, default-connector and condition errors all collect in one ValidationResult, in
        /// that order.
        /// </summary>
        public override ValidationResult ValidateNode()
        {
            var validationResult = base.ValidateNode();
            ValidateDefaultConnector(validationResult);
            ValidateConditions(validationResult);
            return validationResult;
        }

        /// <summary>
        /// Adds EmptyConditionNotAllowed when a diverging gateway has no default connector and
        /// every condition toward a connected step is a VoidEvaluation. With two outgoing paths,
        /// both void and no default, the error is raised; one real query clears it. All() is true
        /// on an empty set, so having no condition for any connected step also raises it.
        /// </summary>
        private void ValidateConditions(ValidationResult validationResult)
        {
            var defConnectors = Connectors.FindAll(conn => conn.IsDefault);
            if (!defConnectors.Any())
            {
                ExclusiveGatewayConfiguration config =
                Configuration as ExclusiveGatewayConfiguration;
                if (config.Behavior == GatewayBehavior.Diverging)
                {
                    GatewayDivergenceConfiguration gdc = config.DivergenceConfiguration;

                    // Ids of the steps owning each outgoing connection's target connector;
                    // conditions for other steps are ignored.
                    List<Guid> nextStepsIds = GetOutputConnections().Select(x => x.To.BelongsTo.Id).ToList();
                    if (gdc.EvaluationConditions.Where(x => nextStepsIds.Contains(x.NextStep))
                                   .All(x => x.Query is VoidEvaluation))
                        validationResult.AddError(
                            string.Format(Resources.EmptyConditionNotAllowed, Name));
                }
            }
        }

        /// <summary>
        /// With more than one outgoing connection, a DivergenceConfiguration is ensured and the
        /// divergence form returned; otherwise the basic form.
        /// </summary>
        public override FrmStepBase GetConfigForm()
        {
            if (GetOutputConnections().Count > 1)
            {
                ExclusiveGatewayConfiguration config = Configuration as ExclusiveGatewayConfiguration;
                if (config.DivergenceConfiguration == null)
                {
                    config.DivergenceConfiguration = new GatewayDivergenceConfiguration();
                }
                return new FrmGatewayDivergence();

            }
            return new FrmGatewayBasic();
        }



        /// <summary>
        /// Held in a static field shared by all instances and reloaded from resources when null or
        /// when its PixelFormat reads DontCare.
        /// </summary>
        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (_largeThumbnail == null || _largeThumbnail.PixelFormat == PixelFormat.DontCare)
                {
                    _largeThumbnail = Resources.ExclusiveGatewayLarge;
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
                    _smallThumbnail = Resources.ExclusiveGatewaySmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.ExclusiveGatewayDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.ExclusiveGateway; }
        }

        /// <summary>
        /// Maps each condition's NextConnection and NextStep through guidCopyManager, then lets its
        /// Query remap its own ids; without a divergence section nothing changes.
        /// </summary>
        public override void ChangeStepConfigurationIds(Qframework.Common.GuidCopyManager guidCopyManager)
        {
            ExclusiveGatewayConfiguration config =
                     Configuration as ExclusiveGatewayConfiguration;

            if (null != config.DivergenceConfiguration)
            {
                foreach (GatewayConditionConfiguration condition in config.DivergenceConfiguration.EvaluationConditions)
                {
                    condition.NextConnection = guidCopyManager.GetCopiedId(condition.NextConnection);
                    condition.NextStep = guidCopyManager.GetCopiedId(condition.NextStep);
                    condition.Query.ChangeStepConfigurationIds(guidCopyManager);
                }
            }
        }

        #endregion

        public override string HelpKeyword
        {
            get { return "Bpmn_Gateways_Exclusive"; }
        }

        #region private fields

        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;

        #endregion
    }
}
