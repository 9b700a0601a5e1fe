/*
 * Reads and updates profile data by forwarding to a ProfileAction built per call from the
 * inherited ActionId. The update takes the ProfileRequestResponse type that the read returns and
 * yields only a VoidResponse.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Provider
{
    using Qframework.BackEnd.Messages;
    using Fennorix.BackEnd.BusinessActions.Provider;
    using Qframework.BusinessLayer.Messages.Provider;

    public class ProfileActionGateway : BaseGateway
    {
        private ProfileAction ProfileAction => new ProfileAction(ActionId);

        public ProfileRequestResponse GetProfileData(ProfileRequest req)
        {
            return ProfileAction.GetProfileData(req);
        }

        public VoidResponse UpdateProfileData(ProfileRequestResponse req)
        {
            return ProfileAction.UpdateProfileData(req);
        }
    }
}
