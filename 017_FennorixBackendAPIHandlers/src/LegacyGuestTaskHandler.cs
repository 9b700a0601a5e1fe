/*
 * Turns an encrypted legacy token carried by a request into a guest-task request object. The token
 * parameter is read from the action context and decrypted to JSON text, which is then deserialized
 * into the caller's request type. The method returns false, with a default out value, when the
 * token is empty or the JSON does not yield that type.
 */
#region

using System;
using System.Web.Http.Controllers;

using Fennorix.BusinessLayer.Messages.Interfaces;

using Qframework.Common;

using Qframework.Common.Security.Cryptography;

using Fennorix.Common;

#endregion

namespace Fennorix.Backend.API.Handlers
{
    public static class LegacyGuestTaskHandler
    {
        #region Methods

        /// <summary>
        /// Try to parse request using legacy token
        /// </summary>
        /// <typeparam name="T">Target request type </typeparam>
        /// <param name="actionContext">action context</param>
        /// <param name="request">request</param>
        /// <returns>True if parsed</returns>
        public static Boolean TryParseLegacyToken<T>(HttpActionContext actionContext, out T request) where T : IGuestTaskRequest
        {
            var legacyToken = GetLegacyToken(actionContext);

            // An empty decrypted token means no legacy token is present, so nothing is parsed.
            if (String.IsNullOrEmpty(legacyToken))
            {
                request = default(T);
                return false;
            }
            var legacyParsed = GlobalizationHelper.ParseJsonWithInheritance(legacyToken, typeof(T));

            // The parser gets only a runtime Type and returns object, so this test turns null or a
            // result of another type into false instead of a cast exception.
            if (legacyParsed is T) {
                var legacyRequest = (T)legacyParsed;
                request = legacyRequest;
                return true;
            }
            request = default(T);
            return false;
        }

        private static String GetLegacyToken(HttpActionContext actionContext)
        {
            // Whether the request is a POST is passed to Get along with the parameter name.
            var isPostRequest = actionContext.Request.Method.GetIsPost();
            var queryToken = actionContext.Get<String>(ActionConstants.QueryTokenParameterName, isPostRequest);
            var legacyToken = queryToken.DecryptToStringWithKey();
            return legacyToken;
        }


        #endregion
    }
}
