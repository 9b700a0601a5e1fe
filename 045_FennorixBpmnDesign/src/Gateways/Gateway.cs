/*
 * Provides the shared design-surface behavior for BPMN gateway shapes, with each concrete gateway
 * supplying its marker and help keyword. The constructor adds a two-way connector on each side.
 * DrawStep outlines and fills a diamond before the subclass marker is drawn. On save, connection
 * counts set the configured behavior. Validation flags missing connections and gateways that both
 * merge and split, and protected helpers let subclasses restore, check and reorder default
 * connectors and branch conditions.
 */
using Fennorix.Bpmn.Configuration;
using Fennorix.Bpmn.Configuration.Gateways;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design;
using Fennorix.Windows.Controls.GraphDesign;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Fennorix.Bpmn.Design.Gateways
{
    [Serializable]
    public abstract class Gateway : StepDesignBase
    {
        protected abstract void DrawMarker(Graphics g);
        public abstract string HelpKeyword { get; }

        protected Gateway(StepConfigBase config) : base(config)
        {
            // Top, left, bottom and right connectors line up with the four diamond tips that
            // DrawStep computes from the same rectangle edges.
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both, true);
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both, true);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both, true);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both, true);
            MinSize = new SizeF(30, 30);
        }

        protected override void DrawStep(Graphics g)
        {
            //points for the diamond
            PointF p1 = new PointF(Rectangle.Left + Rectangle.Width / 2, Rectangle.Top);
            // For a 30x30 rectangle at (0,0) the tips are (15,0), (30,15), (15,30) and (0,15).
            PointF p2 = new PointF(Rectangle.Right, Rectangle.Top + Rectangle.Height / 2);
            PointF p3 = new PointF(Rectangle.Left + Rectangle.Width / 2, Rectangle.Bottom);
            PointF p4 = new PointF(Rectangle.Left, Rectangle.Top + Rectangle.Height / 2);

            PointF[] ptsDiamond = new PointF[] { p1, p2, p3, p4 };

            using (Pen pen = new Pen(MarkerColor, 2))
                g.DrawPolygon(pen, ptsDiamond);
            using(Brush brush = CreateBackgroundBrush())
                g.FillPolygon(brush, new PointF[] { p1, p2, p3, p4 });

            // The marker is drawn after the fill so it is not painted over.
            DrawMarker(g);
        }

        protected override bool IncludeFlowStatusProperties()
        {
            return false;
        }

        public override void SaveConfiguration()
        {
            base.SaveConfiguration();
            GatewayConfiguration config = Configuration as GatewayConfiguration;
            // Outputs are checked first, so a gateway with two inputs and two outputs is saved as
            // Diverging, although ValidateNode reports that combination as an error.
            if (GetOutputConnections().Count > 1)
                config.Behavior = GatewayBehavior.Diverging;
            else if (GetInputConnections().Count > 1)
                config.Behavior = GatewayBehavior.Converging;
            else
                config.Behavior = GatewayBehavior.Undefined;
        }

        protected void SetDefaultConnector(IDivergingGatewayConfiguration config)
        {
            string defaultValue = config.DivergenceConfiguration.DefaultConnector;
            if (!String.IsNullOrEmpty(defaultValue))
            {
                // The stored default is a ConnectorLocation name, parsed back to find that side's
                // connector and mark it default.
                Connector connector = Connectors.GetConnector(Qframework.Common.GlobalizationHelper.ParseEnum<ConnectorLocation>(defaultValue));
                connector.IsDefault = true;
            }
        }

        public override ValidationResult ValidateNode()
        {
            ValidationResult result = base.ValidateNode();
            // Inputs count every incoming connection, while outputs count only standard output
            // connections.
            int inputs = GetInputConnections().Count,
                outputs = GetStandardOutputConnections().Count;
            if(inputs == 0 || outputs == 0)
                result.AddError(String.Format(Resources.GatewayMissingConnections, Name));
            if (inputs > 1 && outputs > 1)
                result.AddError(String.Format(Resources.BothGatewayBehaviorNotSupported, Name));

            return result;
        }

        protected void ValidateDefaultConnector(ValidationResult validationResult)
        {
            List<Connector> connectors = Connectors.FindAll((Connector conn) => conn.IsDefault);
            // Only one connector may be default. That connector may carry at most one outgoing
            // connection and is not allowed once the gateway has more than one input.
            if (connectors.Count > 1)
                validationResult.AddError(String.Format(Resources.TooManyDefaultConnectors, Name));
            else if (connectors.Count == 1)
            {
                if (connectors[0].GetOutputConnections().Count > 1)
                    validationResult.AddError(String.Format(Resources.TooManyDefaultConnections, Name));
                if (GetInputConnections().Count > 1)
                    validationResult.AddError(String.Format(Resources.DefaultConnectionNotAllowed, Name));
            }
        }

        /// <summary>
        /// Rebuilds the condition list in the order of the standard outputs. A condition is matched
        /// first by connection id, which refreshes its target step, then by target step, which
        /// refreshes its connection id, and otherwise a new one is made. Conditions matching no
        /// output are dropped. With A on connection 1, B targeting step X, and outputs 1→Y and 2→X,
        /// the result is A→Y, then B with connection 2.
        /// </summary>
        protected List<GatewayConditionConfiguration> RefreshEvaluationConditions(List<GatewayConditionConfiguration> branches)
        {
            List<GatewayConditionConfiguration> ordered = new List<GatewayConditionConfiguration>();
            foreach(Connection conn in GetStandardOutputConnections())
            {
                GatewayConditionConfiguration condition = branches.Find((cond) => cond.NextConnection == conn.Id);
                if (condition != null)
                    condition.NextStep = conn.To.BelongsTo.Id;
                else
                {
                    condition = branches.Find((cond) => cond.NextStep == conn.To.BelongsTo.Id);
                    if (condition != null)
                        condition.NextConnection = conn.Id;
                    else
                    {
                        condition = new GatewayConditionConfiguration();
                        condition.NextConnection = conn.Id;
                        condition.NextStep = conn.To.BelongsTo.Id;
                    }
                }

                ordered.Add(condition);
            }

            return ordered;
        }

        public override bool ResizeOnTextChange
        {
            get { return false; }
        }

        protected override Bitmap StepImage
        {
            // Gateways supply no step bitmap.
            get { return null; }
        }

        public override string ShapeCategory => Resources.Gateways;
    }
}
