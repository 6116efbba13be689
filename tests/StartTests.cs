/*
 * Checks app startup: activating the root keeps it across scene loads, runs its registrators in
 * array order and registers LocalizationManager. It also checks that Locator holds one service per
 * exact type.
 */
using Localization;
using ServiceLocator.Core;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void ActivatingTheRootKeepsItAndRegistersTheLocalizationManager()
        {
            // Russian has no tables; only the language list is checked for it.
            var root = AppRoot(Config((LanguageCode.EN, new[] { new[] { ("title", "Shop") } }), (LanguageCode.RU, new (string, string)[0][])));

            root.SetActive(true);

            Assert.True(Engine.IsKeptAcrossSceneLoads(root));
            var manager = Locator.GetService<LocalizationManager>();
            Assert.Equal(new[] { LanguageCode.EN, LanguageCode.RU }, manager.AvailableLanguages);
            Await(manager.Initialize(LanguageCode.EN));
            Assert.Equal("Shop", manager.GetValue("title"));
        }

        [Fact]
        public void RegistratorsRunInArrayOrder()
        {
            var root = AppRoot(Config((LanguageCode.EN, new (string, string)[0][])));
            var before = root.AddComponent<Probe>();
            var after = root.AddComponent<Probe>();
            // Probes placed before and after the localization registrator record what Locator
            // holds when each one runs.
            Engine.Set(root.GetComponent<MonoServicesRegistrator>(), "_registrators",
                new BaseMonoServicesRegistrator[] { before, root.GetComponent<LocalizationRegistrator>(), after });

            root.SetActive(true);

            Assert.Null(before.Seen);
            Assert.Same(Locator.GetService<LocalizationManager>(), after.Seen);
            Assert.NotNull(after.Seen);
        }

        [Fact]
        public void LocatorHoldsOneServicePerTypeUntilDeregistered()
        {
            var first = new Service();
            var second = new Service();

            Locator.Register(first);
            // A second registration of the same type replaces the first.
            Locator.Register(second);

            Assert.Same(second, Locator.GetService<Service>());
            // Lookup is by exact type, so a base type finds nothing.
            Assert.Null(Locator.GetService<object>());
            Locator.Deregister(second);
            Assert.Null(Locator.GetService<Service>());
        }

        private class Service
        {
        }
    }

    /// <summary>
    /// Records the manager that Locator holds at the moment Register is called.
    /// </summary>
    public class Probe : BaseMonoServicesRegistrator
    {
        public LocalizationManager Seen;

        public override void Register() => Seen = Locator.GetService<LocalizationManager>();
    }
}
