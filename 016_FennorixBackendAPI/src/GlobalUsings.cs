// The controllers name BaseController, the cache key generators and CacheHelper of
// Fennorix.API.Common, which only WebSiteController.cs imports, and GuestUserPolicy of
// Qframework.Common, which TaskAngularController.cs does not import.
global using Fennorix.API.Common;
global using GuestUserPolicy = Qframework.Common.GuestUserPolicy;
