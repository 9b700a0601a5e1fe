using System;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Provider.PersonalizationDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Provider;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Provider
{
    /// <summary>
    /// The personalization data the session's user keeps for each page.
    /// </summary>
    public class PersonalizationAction : BaseActionWithSession
    {
        public PersonalizationAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// Resolved per use for the session's tenant; every call below is keyed by path and the
        /// session's user, so no request reaches another user's data.
        /// </summary>
        private IPersonalizationDataAdapter Personalizations => DataAdapterFactory.Instance.GetPersonalizationDataAdapter(TenantId);

        public PersonalizationResponse GetPersonalizationData(PersonalizationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // The path is echoed back; Data is whatever the adapter returns for a path never
                // stored.
                return new PersonalizationResponse { Path = req.Path, Data = Personalizations.Get(req.Path, UserId, context) };
            }
        }

        public VoidResponse UpdatePersonalizationData(PersonalizationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                Personalizations.Update(req.Path, UserId, req.Data, context);
            }
            return new VoidResponse();
        }

        public VoidResponse DeletePersonalizationData(PersonalizationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                Personalizations.Drop(req.Path, UserId, context);
            }
            return new VoidResponse();
        }
    }
}
