using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Steps.Configuration;

namespace Fennorix.Steps.Design
{
    /// <summary>A step people take part in: it has addressees.</summary>
    [Serializable]
    public abstract class UserStepBase : StepDesignBase
    {
        protected UserStepBase(UserStepConfigBase configuration) : base(configuration)
        {
        }

        /// <summary>
        /// The constructor takes only a UserStepConfigBase, and this cast relies on that.
        /// </summary>
        public List<TemplateStepAddresseeMessage> Addresses => ((UserStepConfigBase)Configuration).Addressees;
    }
}
