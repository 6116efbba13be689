/*
 * Contract for anything that performs its registration work when Register is called.
 */
namespace ServiceLocator.Core
{
    public interface IRegistrator
    {
        void Register();
    }
}
