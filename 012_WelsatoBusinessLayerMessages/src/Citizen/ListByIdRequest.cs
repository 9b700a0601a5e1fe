/*
 * An authorization request that also carries a list of Guids to look up.
 */
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Citizen
{
    [Serializable]
    public class ListByIdRequest : CitizenAuthorizationRequest
    {
        private List<Guid> _IdsToRetrieve = new List<Guid>();

        public ListByIdRequest() : base() { }
        /// <summary>
        /// Sets the inherited credentials through their property setters after the base constructor
        /// runs.
        /// </summary>
        public ListByIdRequest(string login, string password) : base() { Login = login; Password = password; }

        /// <summary>
        /// Getter only: callers fill the list created at construction instead of replacing it, so
        /// it is never null.
        /// </summary>
        public List<Guid> IdsToRetrieve
        {
            get { return _IdsToRetrieve; }
        }
    }
}
