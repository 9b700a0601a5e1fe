using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.Mvc.Multitenancy;

namespace Qframework.Web.Authentication.Models
{
    /// <summary>
    /// What the sign-in page shows and posts.
    /// </summary>
    public class LoginViewModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// The chosen security provider (its NetBIOS name or domain).
        /// </summary>
        public string Provider { get; set; }

        public Guid? TenantId { get; set; }
        public string ReturnUrl { get; set; }
        public string ErrorMessage { get; set; }
        public SelectList SecurityProviders { get; set; }
        public List<SimpleTenantViewModel> Tenants { get; set; }
        public bool IsIntegratedSecurityEnabled { get; set; }
        public string IntegratedUserName { get; set; }
    }
}
