/*
 * Creates token objects by simple type name from a registry that the static constructor seeds with
 * FinalizeWaitingStepsToken. Other token types become creatable once Register is called for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.Common.Security;

namespace Fennorix.Steps.RunTime.Scripting
{
    public static class FennorixTokenFactory
    {
        static readonly Dictionary<string, Type> tokenTypes;

        static FennorixTokenFactory()
        {
            tokenTypes = new Dictionary<string, Type>();

            Register<FinalizeWaitingStepsToken>();
        }

        public static void Register<T>() where T : FennorixToken
        {
            // Keyed by the short Name, not the full name, so registering a second type with the
            // same name replaces the first.
            tokenTypes[typeof(T).Name] = typeof(T);
        }

        public static FennorixToken GetToken(string typeName, params object[] args)
        {
            Type type;
            // A null name, an unregistered name or a null entry all end in the same bare
            // ArgumentException.
            if (typeName == null || !tokenTypes.TryGetValue(typeName, out type) || type == null)
            {
                throw new ArgumentException();
            }

            FennorixToken newToken;
            try
            {
                // Activator picks the constructor matching args. A missing constructor or a
                // constructor that throws is turned into an ArgumentException without detail.
                newToken = (FennorixToken)Activator.CreateInstance(type, args);
            }
            catch
            {
                throw new ArgumentException();
            }

            return newToken;
        }
    }
}
