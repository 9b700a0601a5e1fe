using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design.Forms;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.UndoRedoActions;
using Qframework.Common;

namespace Fennorix.Steps.Design
{
    /// <summary>
    /// A step of a template's graph as the designer draws it: its configuration, its dialog, its validation, and its
    /// way to and from the template step message.
    /// </summary>
    [Serializable]
    public abstract class StepDesignBase : Shape
    {
        [NonSerialized]
        private string _historyConfiguration;

        protected StepDesignBase()
        {
            Width = 100;
            Height = 50;
        }

        protected StepDesignBase(StepConfigBase configuration) : this()
        {
            Configuration = configuration;
        }

        /// <summary>The fill of the intermediate events.</summary>
        protected static readonly Color EventColor = Color.FromArgb(255, 240, 200);

        public StepConfigBase Configuration { get; set; }

        /// <summary>The step's text; a step not named yet is called after its class.</summary>
        public string Name
        {
            get { return string.IsNullOrEmpty(Text) ? ShapeName : Text; }
            set { Text = value; }
        }

        public string Description { get; set; }

        /// <summary>How many times a flow went through this step (shown when above zero).</summary>
        public int StepCounter { get; set; }

        public bool ReadOnly => GraphControl != null && GraphControl.ReadOnly;

        public virtual Bitmap StepThumbnail => null;

        public virtual Bitmap StepLargeThumbnail => StepThumbnail;

        protected virtual Bitmap StepImage => StepLargeThumbnail;

        public override Bitmap Thumbnail => StepThumbnail;

        public virtual ValidationResult ValidateNode()
        {
            return new ValidationResult(this);
        }

        public virtual FrmStepBase GetConfigForm()
        {
            return new FrmStepBase();
        }

        protected virtual bool IncludeFlowStatusProperties()
        {
            return true;
        }

        /// <summary>Called once the configuration has been read from a template step.</summary>
        protected virtual void OnConfigurationLoaded()
        {
        }

        /// <summary>Writes into the configuration what the shape holds (connector roles, gateway behaviour).</summary>
        public virtual void SaveConfiguration()
        {
        }

        /// <summary>Moves the step ids the configuration refers to onto the ids of their copies.</summary>
        public virtual void ChangeStepConfigurationIds(GuidCopyManager guidCopyManager)
        {
        }

        /// <summary>Keeps the configuration as it is, so EndHistory can record a change to it.</summary>
        public void StartHistory()
        {
            _historyConfiguration = Configuration == null ? null : SerializationUtility.ObjectToXmlString(Configuration);
        }

        /// <summary>Records the change made to the configuration since StartHistory as one undoable change.</summary>
        public void EndHistory()
        {
            string current = Configuration == null ? null : SerializationUtility.ObjectToXmlString(Configuration);
            if (GraphControl != null && _historyConfiguration != current)
            {
                GraphControl.History.Add(new ChangeGenericPropertyAction<StepDesignBase, StepConfigBase>(this, nameof(Configuration),
                    (StepConfigBase)SerializationUtility.XmlToObject(_historyConfiguration, Configuration.GetType()), Configuration));
            }

            _historyConfiguration = null;
        }

        /// <summary>Reads the step from its template step message: id, name, configuration and place.</summary>
        public void FillFromStepMessage(TemplateStepMessage message)
        {
            Id = message.Id;
            Name = message.Name;
            Description = message.Description;
            if (Configuration != null && message.ConfigurationXml?.DocumentElement != null)
            {
                Configuration = (StepConfigBase)SerializationUtility.XmlToObject(message.ConfigurationXml.OuterXml, Configuration.GetType());
            }

            GraphicConfiguration = message.GraphicConfigurationXml;
            OnConfigurationLoaded();
        }

        /// <summary>Writes the step as a template step message.</summary>
        public TemplateStepMessage ToStepMessage(Guid templateStepClassId)
        {
            SaveConfiguration();
            var message = new TemplateStepMessage
            {
                Id = Id,
                Name = Name,
                Description = Description,
                TemplateStepClassId = templateStepClassId,
                ParentTemplateStepId = (ParentShape as Shape)?.Id,
                GraphicConfigurationXml = GraphicConfiguration
            };
            if (Configuration != null)
            {
                message.ConfigurationXml = SerializationUtility.ObjectToXml(Configuration);
            }

            message.ResponsesXml = StepsManager.GetResponsesXml(this);
            return message;
        }

        /// <summary>Opens the step's dialog; when it closes with OK the change is one undoable change.</summary>
        protected override void OnShowStepProperties(object sender, EventArgs e)
        {
            FrmStepBase form = GetConfigForm();
            if (form == null) return;
            using (form)
            {
                StartHistory();
                form.LoadStep(this, ReadOnly);
                if (form.ShowDialog() == DialogResult.OK && !ReadOnly)
                {
                    SaveConfiguration();
                    EndHistory();
                    GraphControl?.RaiseShapePropertyChanged(this);
                }
            }
        }

        protected override void Draw(Graphics g)
        {
            DrawStep(g);
            if (StepCounter > 0)
            {
                using (var font = new Font(FontFamily.GenericSansSerif, 7f))
                    g.DrawString(StepCounter.ToString(), font, Brushes.Black, Rectangle.Right - 10, Rectangle.Top - 12);
            }
        }

        protected virtual void DrawStep(Graphics g)
        {
            DrawTask(g);
        }

        /// <summary>A clock face: a ring at 80% of the radius given, hour marks and two hands.</summary>
        public static void DrawClock(Graphics g, PointF center, float radius, Color color)
        {
            float r = radius * 0.4f;
            using (var pen = new Pen(color, 1.5f))
            {
                g.DrawEllipse(pen, center.X - r, center.Y - r, 2 * r, 2 * r);
                for (int hour = 0; hour < 12; hour++)
                {
                    double angle = hour * Math.PI / 6;
                    float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                    g.DrawLine(pen, center.X + cos * r * 0.8f, center.Y + sin * r * 0.8f, center.X + cos * r, center.Y + sin * r);
                }

                g.DrawLine(pen, center, new PointF(center.X, center.Y - r * 0.7f));
                g.DrawLine(pen, center, new PointF(center.X + r * 0.5f, center.Y));
            }
        }

        /// <summary>A rounded box in the node colour with the step image at its top left and its name inside.</summary>
        protected void DrawTask(Graphics g)
        {
            RectangleF r = Rectangle;
            const float radius = 8;
            using (var path = new GraphicsPath())
            {
                path.AddArc(r.X, r.Y, radius, radius, 180, 90);
                path.AddArc(r.Right - radius, r.Y, radius, radius, 270, 90);
                path.AddArc(r.Right - radius, r.Bottom - radius, radius, radius, 0, 90);
                path.AddArc(r.X, r.Bottom - radius, radius, radius, 90, 90);
                path.CloseFigure();
                using (Brush brush = CreateBackgroundBrush())
                    g.FillPath(brush, path);
                using (var pen = new Pen(MarkerColor, 1.5f))
                    g.DrawPath(pen, path);
            }

            Bitmap image = StepImage;
            if (image != null)
            {
                g.DrawImage(image, r.X + 4, r.Y + 4, 16, 16);
            }

            RectangleF textRectangle = r;
            textRectangle.Inflate(-6, -4);
            DrawMultilineString(Name, textRectangle, mFont, g);
        }
    }
}
