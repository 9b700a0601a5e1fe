// The flow controllers name the guest policy and request-value attributes of Qframework.Web.Authentication
// under the namespace Qframework.WebStandard.Authentication.Attributes, and GuestUserPolicy of Qframework.Common
// without importing it.
global using Qframework.Web.Authentication.Attributes;
global using GuestUserPolicy = Qframework.Common.GuestUserPolicy;
global using ViewType = Fennorix.Common.ViewType;
global using TenantResolver = Qframework.WebStandard.Authentication.Multitenancy.TenantResolver;
