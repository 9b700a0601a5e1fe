using System;
using System.Collections.Concurrent;

namespace Qframework.Web.Mvc.SessionManagement
{
    /// <summary>
    /// Hands out the site's session manager. A session manager keeps no state of its own (the
    /// session lives in the ASP.NET session and the request), so one instance per type serves the
    /// whole application; the last one handed out is the current one.
    /// </summary>
    public static class SessionManagerHelper
    {
        private static readonly ConcurrentDictionary<Type, SessionManagerBase> Managers = new ConcurrentDictionary<Type, SessionManagerBase>();
        private static volatile SessionManagerBase current;

        public static T GetSessionManager<T>() where T : SessionManagerBase, new()
        {
            var sessionManager = (T)Managers.GetOrAdd(typeof(T), type => new T());
            current = sessionManager;
            return sessionManager;
        }

        /// <summary>
        /// Null until a session manager has been asked for.
        /// </summary>
        public static SessionManagerBase GetCurrentSessionManagerOrNull()
        {
            return current;
        }
    }
}
