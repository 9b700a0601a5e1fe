using System.Web.UI;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Web.Interaction;

namespace Qframework.Web.CustomForms.Bases
{
    /// <summary>
    /// Base of the custom web forms that edit an interaction: the page keeps the interaction
    /// message in its view state across post-backs.
    /// </summary>
    public abstract class InteractionFormPage : Page
    {
        private const string InteractionMessageKey = "InteractionMessage";
        private FormInteraction interaction;

        public InteractionMessage InteractionMessage
        {
            get { return ViewState[InteractionMessageKey] as InteractionMessage; }
            set
            {
                ViewState[InteractionMessageKey] = value;
                interaction = null;
            }
        }

        public FormInteraction Interaction
        {
            get
            {
                if (interaction == null && InteractionMessage != null)
                {
                    interaction = new FormInteraction(InteractionMessage);
                }

                return interaction;
            }
        }
    }
}
