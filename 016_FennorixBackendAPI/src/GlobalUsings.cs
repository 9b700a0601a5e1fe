// The controllers name BaseController, the cache key generators and CacheHelper of
// Fennorix.API.Common, which only WebSiteController.cs imports.
global using Fennorix.API.Common;
