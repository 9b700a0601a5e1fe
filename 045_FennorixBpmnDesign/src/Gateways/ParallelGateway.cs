/*
 * Design-time node for a parallel gateway. It draws a plus marker and keeps a
 * ParallelGatewayConfiguration that has only a convergence section, used when Behavior is
 * Converging. No connector is made default-capable and no conditions are stored, so splitting
 * paths need no divergence data. GetConfigForm offers the convergence form only for a gateway with
 * at most one output and several inputs. Thumbnails are cached in static fields shared by every
 * instance.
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
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Qframework.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Design.Gateways
{
    [Serializable]
    [FennorixStep("284D88D9-42EF-46E9-8A9C-007335F400CC")]
    public class ParallelGateway : Gateway
    {
        #region constructor

        /// <summary>
        /// Unlike the other gateways, no connector gets AllowDefault here; only the fill colour is
        /// set.
        /// </summary>
        public ParallelGateway()
            :
            base(new ParallelGatewayConfiguration())
        {
            NodeColor = Color.FromArgb(255, 224, 192);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Draws a centred plus whose arms span m - 2coef, with m the shorter side. For m = 40: pen
        /// 4, coef 8, size 24. The vertical arm runs from y = centre - 12 to centre + 12, and the
        /// horizontal arm likewise on x.
        /// </summary>
        protected override void DrawMarker(Graphics g)
        {
            var lineWidth = Math.Min(Height, Width) * 0.1f;
            var coef = Math.Min(Height, Width) * 0.1f * 2;
            float size = Math.Min(Height, Width) - coef * 2;
            using (var p = new Pen(MarkerColor, lineWidth))
            {
                g.DrawLine(p,
                           Rectangle.Left + Rectangle.Width / 2,
                           Rectangle.Top + (Rectangle.Height - size) / 2,
                           Rectangle.Left + Rectangle.Width / 2,
                           Rectangle.Bottom - (Rectangle.Height - size) / 2);
                g.DrawLine(p,
                           Rectangle.Left + (Rectangle.Width - size) / 2,
                           Rectangle.Top + Rectangle.Height / 2,
                           Rectangle.Right - (Rectangle.Width - size) / 2,
                           Rectangle.Top + Rectangle.Height / 2);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Keeps ConvergenceConfiguration only for Converging, creating it if missing; Diverging
        /// and any other behavior clear it.
        /// </summary>
        public override void SaveConfiguration()
        {
            base.SaveConfiguration();
            ParallelGatewayConfiguration config = Configuration as ParallelGatewayConfiguration;
            if (config.Behavior == GatewayBehavior.Diverging)
            {
                config.ConvergenceConfiguration = null;
            }
            else if (config.Behavior == GatewayBehavior.Converging)
            {
                if (config.ConvergenceConfiguration == null)
                {
                    config.ConvergenceConfiguration = new GatewayConvergenceConfiguration();
                }
            }
            else
            {
                config.ConvergenceConfiguration = null;
            }
        }

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (_largeThumbnail == null || _largeThumbnail.PixelFormat == PixelFormat.DontCare)
                {
                    _largeThumbnail = Resources.ParallelGatewayLarge;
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
                    _smallThumbnail = Resources.ParallelGatewaySmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.ParallelGatewayDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.ParallelGateway; }
        }

        /// <summary>
        /// More than one output gives the basic form even if there are also several inputs. Several
        /// inputs alone give the convergence form, after ensuring its section exists. Anything else
        /// gives the basic form.
        /// </summary>
        public override FrmStepBase GetConfigForm()
        {
            ParallelGatewayConfiguration config = Configuration as ParallelGatewayConfiguration;
            if (GetOutputConnections().Count > 1)
            {
                return new FrmGatewayBasic();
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
        /// Builds a new list of ids mapped through guidCopyManager in the original order and
        /// assigns it, rather than editing SelectedConnections in place; a missing convergence
        /// section is left null.
        /// </summary>
        public override void ChangeStepConfigurationIds(Qframework.Common.GuidCopyManager guidCopyManager)
        {
            ParallelGatewayConfiguration config =
                     Configuration as ParallelGatewayConfiguration;

            List<Guid> selectedConnectionsConvergence = new List<Guid>();

            if (null != config.ConvergenceConfiguration)
            {
                foreach (Guid id in config.ConvergenceConfiguration.SelectedConnections)
                {
                    selectedConnectionsConvergence.Add(guidCopyManager.GetCopiedId(id));
                }

                config.ConvergenceConfiguration.SelectedConnections = selectedConnectionsConvergence;
            }
        }

        #endregion
        /// <summary>
        /// Constant help keyword for the parallel gateway.
        /// </summary>
        public override string HelpKeyword
        {
            get { return "Bpmn_Gateways_Parallel"; }
        }

        #region private fields

        /// <summary>
        /// Shared by all instances and reloaded by the thumbnail getters when null or when its
        /// PixelFormat reads DontCare.
        /// </summary>
        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;

        #endregion
    }
}
