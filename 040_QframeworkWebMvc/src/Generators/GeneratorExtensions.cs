using System;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Sets up a form property where it is built, in a chain.
    /// </summary>
    public static class GeneratorExtensions
    {
        public static T With<T>(this T item, Action<T> setUp)
        {
            setUp(item);
            return item;
        }
    }
}
