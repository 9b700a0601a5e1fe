/*
 * A process-wide synchronized table maps each pipeline call id to its parameter collection. A
 * caller creates an entry with AddNew, actions read it with GetItem, and Release removes it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace Qframework.BackEnd.BusinessActions
{
    public static class BusinessActionPipelineVariables
    {
        private static readonly Hashtable _variables = Hashtable.Synchronized(new Hashtable());

        public static NameValueCollection AddNew(Guid id)
        {
            var newItem = new NameValueCollection();
            // Hashtable.Add throws ArgumentException when this id is already registered.
            _variables.Add(id, newItem);
            return newItem;
        }

        public static void Release(Guid id)
        {
            _variables.Remove(id);
        }

        public static NameValueCollection GetItem(Guid id)
        {
            return (NameValueCollection)_variables[id];
        }
    }
}
