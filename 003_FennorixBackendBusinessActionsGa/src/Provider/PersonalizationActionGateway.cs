/*
 * Forwards personalization reads, updates and deletes, each taking a PersonalizationRequest, to a
 * PersonalizationAction built per call from the inherited ActionId. The read returns a
 * PersonalizationResponse, and the update and delete return only a VoidResponse.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Provider
{
    using Qframework.BackEnd.Messages;
    using Fennorix.BackEnd.BusinessActions.Provider;
    using Qframework.BusinessLayer.Messages.Provider;

    public class PersonalizationActionGateway : BaseGateway
    {
        /// <summary>
        /// Builds a new PersonalizationAction on every read of this property.
        /// </summary>
        private PersonalizationAction PersonalizationAction => new PersonalizationAction(ActionId);

        public PersonalizationResponse GetPersonalizationData(PersonalizationRequest req)
        {
            return PersonalizationAction.GetPersonalizationData(req);
        }

        public VoidResponse UpdatePersonalizationData(PersonalizationRequest req)
        {
            return PersonalizationAction.UpdatePersonalizationData(req);
        }

        public VoidResponse DeletePersonalizationData(PersonalizationRequest req)
        {
            return PersonalizationAction.DeletePersonalizationData(req);
        }
    }
}
