/*
 * Carries one item of type T inside a request that also holds the inherited SessionId.
 */
using System;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public class GenericItemRequest<T> : BaseRequestWithSession
    {
        private T _item;

        public T Item
        {
            get { return _item; }
            set { _item = value; }
        }
    }
}
