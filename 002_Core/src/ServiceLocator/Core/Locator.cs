/*
 * Each type argument T gets its own static slot; Register overwrites it and Deregister resets it
 * to default.
 */
namespace ServiceLocator.Core
{
    internal static class Locator<T>
    {
        internal static T Service { get; private set; }
        internal static void Register(T service) => Service = service;
        internal static void Deregister(T service) => Service = default;
    }
}
