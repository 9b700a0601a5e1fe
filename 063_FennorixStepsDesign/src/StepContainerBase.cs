using System;
using Fennorix.Steps.Configuration;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;

namespace Fennorix.Steps.Design
{
    /// <summary>A step holding a graph of its own, drawn inside it when expanded.</summary>
    [Serializable]
    public abstract class StepContainerBase : StepDesignBase, IShapeContainer
    {
        protected StepContainerBase(StepConfigBase configuration) : base(configuration)
        {
        }

        public ShapeCollection InnerShapes { get; set; } = new ShapeCollection();

        public abstract bool Expanded { get; set; }

        public virtual string InnerGraphicConfigXml { get; set; }

        /// <summary>Whether the inner graph changed since the container was loaded.</summary>
        public bool ContentUpdated { get; private set; }

        public void SetContentUpdated()
        {
            ContentUpdated = true;
            if (Expanded) UpdateInnerShapesToRender();
        }

        /// <summary>Builds the copy of the inner graph drawn inside the container.</summary>
        protected abstract void UpdateInnerShapesToRender();
    }
}
