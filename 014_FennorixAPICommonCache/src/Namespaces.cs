// Lets the first commit's `using Attributes;` (GlobalLanguageCacheKeyGenerator) resolve; the
// namespace holds no type that file uses.
namespace Fennorix.API.Common.Attributes
{
}
