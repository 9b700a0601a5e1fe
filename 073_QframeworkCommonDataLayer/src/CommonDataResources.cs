/*
 * Exposes the assembly's ResourceManager and a fixed set of message strings as public static
 * properties, each forwarding to the Res class, so code outside the assembly can read them.
 */
using System.Resources;

namespace Qframework.Common.DataLayer
{
    using Res = Qframework.Common.DataLayer.Properties.Resources;

    public static class CommonDataResources
    {
        /// <summary>
        /// Shared manager for callers that need GetString with an explicit culture, as
        /// GetConnectionString does for UnsupportedDataProvider.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                return Res.ResourceManager;
            }
        }

        /// <summary>
        /// The properties below read through Res, so they use whatever culture Res is set to;
        /// calling GetString on ResourceManager lets the caller choose the culture instead.
        /// </summary>
        public static string ArgumentTransactionIsRolledback
        {
            get
            {
                return Res.ArgumentTransactionIsRolledback;
            }
        }

        public static string CannotDeleteData
        {
            get
            {
                return Res.CannotDeleteData;
            }
        }

        public static string CannotOpenDatabase
        {
            get
            {
                return Res.CannotOpenDatabase;
            }
        }

        public static string CannotReachData
        {
            get
            {
                return Res.CannotReachData;
            }
        }

        public static string CannotUpdateData
        {
            get
            {
                return Res.CannotUpdateData;
            }
        }
        public static string ConnTransNotSetProperly
        {
            get
            {
                return Res.ConnTransNotSetProperly;
            }
        }

        public static string UnsupportedDataProvider
        {
            get
            {
                return Res.UnsupportedDataProvider;
            }
        }

        public static string WrongParameterCount
        {
            get
            {
                return Res.WrongParameterCount;
            }
        }
    }
}
