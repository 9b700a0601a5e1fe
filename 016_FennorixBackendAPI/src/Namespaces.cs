// Lets SwaggerConfig's `using WebActivatorEx;` resolve (WebActivatorEx is not served here); the
// namespace holds no type that file uses.
namespace WebActivatorEx
{
}
