/*
 * Public static entry point that forwards get, register and deregister calls to the internal
 * per-type Locator<T>.
 */
using ServiceLocator.Core;

public static class Locator
{
    public static T GetService<T>() => Locator<T>.Service;
    public static void Register<T>(T service) => Locator<T>.Register(service);
    public static void Deregister<T>(T service) => Locator<T>.Deregister(service);
}
