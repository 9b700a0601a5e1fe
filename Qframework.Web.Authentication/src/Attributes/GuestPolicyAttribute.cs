using System;
using Qframework.Common;

namespace Qframework.Web.Authentication.Attributes
{
    /// <summary>
    /// Says whether an action (or every action of a controller) may run for a user who has not
    /// signed in; QAuthorize reads it. Without it, only signed-in users pass.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true)]
    public sealed class GuestPolicyAttribute : Attribute
    {
        public GuestPolicyAttribute(GuestUserPolicy policy)
        {
            Policy = policy;
        }

        public GuestUserPolicy Policy { get; }
    }
}
