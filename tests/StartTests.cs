using Localization;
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
            var root = AppRoot(Config((LanguageCode.EN, new[] { new[] { ("title", "Shop") } }), (LanguageCode.RU, new (string, string)[0][])));

            root.SetActive(true);

            Assert.True(Engine.IsKeptAcrossSceneLoads(root));
            var manager = Locator.GetService<LocalizationManager>();
            Assert.Equal(new[] { LanguageCode.EN, LanguageCode.RU }, manager.AvailableLanguages);
            Await(manager.Initialize(LanguageCode.EN));
            Assert.Equal("Shop", manager.GetValue("title"));
        }
    }
}
