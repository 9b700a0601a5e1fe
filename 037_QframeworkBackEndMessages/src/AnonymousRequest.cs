/*
 * Wraps a request of type T together with a hash, and exposes both to untyped callers through
 * IAnonymousRequest.
 */
using System;
using Newtonsoft.Json;
using Qframework.BackEnd.Messages.Interfaces;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public class AnonymousRequest<T> : IAnonymousRequest
    {
        private T _innerRequest;

        public T InnerRequest
        {
            get { return _innerRequest; }
            set { _innerRequest = value; }
        }

        object IAnonymousRequest.InnerRequest
        {
            get { return InnerRequest; }
        }

        private byte[] _hash;

        /// <summary>
        /// Hash is implemented explicitly, so callers can reach it only through an
        /// IAnonymousRequest reference.
        /// </summary>
        byte[] IAnonymousRequest.Hash
        {
            get { return _hash; }
            set { _hash = value; }
        }
    }
}
