/*
 * Requires implementing forms to expose, read-only, an interaction message together with its form
 * interaction.
 */
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Web.CustomForms.Bases;
using Qframework.Web.Interaction;

namespace Qframework.Web.CustomForms.Interfaces
{
    public interface IInteractionForm
    {
        InteractionMessage InteractionMessage { get; }
        FormInteraction Interaction { get; }
    }
}
