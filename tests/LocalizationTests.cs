/*
 * Checks how LocalizationManager loads language tables from the Addressables catalog and merges
 * them. It also checks that the choice is saved under the "game_language" preference, that
 * language changes are announced and that values are formatted. Two text components are checked
 * for following a key across language changes. Most tests start the app through AppRoot and take
 * the manager from Locator; the editor loader test builds the manager directly. Await steps engine
 * frames until a load finishes and rethrows its exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Cysharp.Threading.Tasks;
using Localization;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Tests
{
    public class LocalizationTests : EngineTest
    {
        /// <summary>
        /// Activating the root runs the app's registrators, which put the manager in Locator.
        /// </summary>
        private static LocalizationManager Started(LocalizationConfig config)
        {
            AppRoot(config).SetActive(true);
            return Locator.GetService<LocalizationManager>();
        }

        [Fact]
        public void InitializeLoadsMergedTablesReleasesSavesAndAnnounces()
        {
            // English has two tables with one key each, to show that they merge; Russian has one.
            var config = Config(
                (LanguageCode.EN, new[] { new[] { ("a", "A") }, new[] { ("b", "B") } }),
                (LanguageCode.RU, new[] { new[] { ("a", "Б") } }));
            var manager = Started(config);
            var seen = new List<string>();
            // The handler reads a value as soon as it is told, so each entry shows the new table
            // is already in place.
            manager.OnLanguageChanged += l => seen.Add(l + " " + manager.GetValue("a"));

            Await(manager.Initialize(LanguageCode.EN));
            Assert.Equal("B", manager.GetValue("b"));
            Await(manager.Initialize(LanguageCode.RU));

            Assert.Equal(new[] { "EN A", "RU Б" }, seen);
            // The Russian table lacks "b", and the English "b" is gone after the switch.
            Assert.Equal("Translation missing for b", manager.GetValue("b"));
            Assert.Equal("RU", PlayerPrefs.GetString("game_language", null));
            // After the load, the Russian asset reference no longer reports a valid load.
            Assert.False(config.GetLocalizationAsset(LanguageCode.RU).assetRef.IsValid());
        }

        [Fact]
        public void FailedLoadsThrowAndKeepTheLoadedLanguage()
        {
            var manager = Started(Config(
                (LanguageCode.EN, new[] { new[] { ("a", "A") } }),
                (LanguageCode.RU, new[] { new[] { ("a", "1") }, new[] { ("a", "2") } })));
            Await(manager.Initialize(LanguageCode.EN));

            // Two Russian tables both define "a", which throws; DE is not in the config, which
            // throws a NullReferenceException.
            Assert.Throws<ArgumentException>(() => Await(manager.Initialize(LanguageCode.RU)));
            Assert.Throws<NullReferenceException>(() => Await(manager.Initialize(LanguageCode.DE)));

            // Neither failure replaces the English table or the saved choice.
            Assert.Equal("A", manager.GetValue("a"));
            Assert.Equal("EN", PlayerPrefs.GetString("game_language", null));
        }

        [Fact]
        public void InitializeWithoutLanguageUsesTheSavedElseTheDeviceLanguage()
        {
            // CurrentUICulture is restored in finally so later tests see the original.
            var culture = CultureInfo.CurrentUICulture;
            try
            {
                var manager = Started(Config(
                    (LanguageCode.EN, new[] { new[] { ("hi", "Hi") } }),
                    (LanguageCode.PT_BR, new[] { new[] { ("hi", "Oi") } })));
                // With no language saved, the device's pt-PT picks the available PT_BR.
                CultureInfo.CurrentUICulture = new CultureInfo("pt-PT");

                Await(manager.Initialize());
                Assert.Equal("Oi", manager.GetValue("hi"));

                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                // A saved choice wins over the device language, which is now de-DE.
                Assert.Equal(LanguageCode.PT_BR, manager.GetLastUsedLanguage());
                PlayerPrefs.DeleteAll();
                // With nothing saved and German unavailable, EN is chosen and also saved.
                Assert.Equal(LanguageCode.EN, manager.GetLastUsedLanguage());
                Assert.Equal("EN", PlayerPrefs.GetString("game_language", null));
                CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
                // The device language zh-CN gives EN here.
                Assert.Equal(LanguageCode.EN, manager.GetSystemLanguageCode());
                Assert.True(manager.IsLanguageAvailable(LanguageCode.PT_BR));
                Assert.False(manager.IsLanguageAvailable(LanguageCode.DE));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void GetValueExpandsLineBreaksFormatsAndReportsMissingTexts()
        {
            // The C# string holds a backslash followed by n, which GetValue turns into
            // Environment.NewLine.
            var m = Localize(("lines", "a\\n{0}", ""), ("empty", "", ""), ("of", "{0} of {1}", ""));
            var nl = Environment.NewLine;

            // Without arguments the placeholder stays; with them it is formatted, whether they are
            // given as objects or strings.
            Assert.Equal("a" + nl + "{0}", m.GetValue("lines"));
            Assert.Equal("a" + nl + "x", m.GetValue("lines", "x"));
            Assert.Equal("1 of 2", m.GetValue("of", 1, 2));
            Assert.Equal("1 of 2", m.GetValue("of", new[] { "1", "2" }));
            // An empty argument array leaves the placeholders.
            Assert.Equal("{0} of {1}", m.GetValue("of", new object[0]));
            Assert.Equal("Translation missing for gone", m.GetValue("gone"));
            // An empty value counts as missing, and a missing key reports the same text with or
            // without arguments.
            Assert.Equal("Translation missing for empty", m.GetValue("empty"));
            Assert.Equal("Translation missing for gone", m.GetValue("gone", 1));
            // An empty key gives an empty string, not the missing message.
            Assert.Equal("", m.GetValue(""));
            Assert.Equal("", m.GetValue("", 1));
        }

        [Fact]
        public void EditorLoaderGivesTheMergedTableAtOnce()
        {
            var config = Config((LanguageCode.EN, new[] { new[] { ("a", "A") }, new[] { ("b", "B") } }));
            // The manager is built without Locator, directly over the editor loader and the
            // config.
            var manager = new LocalizationManager(new LocalizationAssetsLoaderEditor(config), config.AvailableLanguages);

            var task = manager.Initialize(LanguageCode.EN);

            // The task is complete before any frame is stepped.
            Assert.True(task.Status.IsCompleted());
            Assert.Equal("A", manager.GetValue("a"));
            Assert.Equal("B", manager.GetValue("b"));
        }

        [Fact]
        public void LocalizedTextMeshProUGUIFollowsItsKeyAndLanguage()
        {
            // Awake with no manager yet, as in the editor outside play mode, leaves the text as it is.
            typeof(LocalizationManager).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Made while no manager exists, so the text keeps "play".
            var unmanaged = Text("play", "play");
            Assert.Equal("play", unmanaged.text);
            var m = Localize(("play", "Play", "Играть"), ("quit", "Quit", "Выход"));
            // Once a manager exists, setting a key translates at once.
            unmanaged.SetLocalizeKey("quit");
            Assert.Equal("Quit", unmanaged.text);
            // Made after the manager, the empty text is filled on activation; a null key leaves
            // the static text alone through language changes.
            var keyed = Text("play", "");
            var plain = Text(null, "Static");
            Assert.Equal("Play", keyed.text);

            Await(m.Initialize(LanguageCode.RU));
            Assert.Equal("Играть", keyed.text);
            Assert.Equal("Static", plain.text);
            keyed.SetLocalizeKey("quit");
            // Setting the same key twice leaves the text as it is.
            keyed.SetLocalizeKey("quit");
            // Giving the plain text a key makes it follow the language from then on.
            plain.SetLocalizeKey("play");
            Assert.Equal("Выход", keyed.text);
            Assert.Equal("Играть", plain.text);
            var early = new GameObject("Early");
            early.SetActive(false);
            // The key is set while the object is inactive; activating it shows the Russian text.
            var woken = early.AddComponent<LocalizedTextMeshProUGUI>();
            woken.SetLocalizeKey("quit");
            early.SetActive(true);

            // Destroyed components keep their last text and do not follow the switch back to
            // English.
            UnityEngine.Object.DestroyImmediate(keyed.gameObject);
            UnityEngine.Object.DestroyImmediate(early);
            Await(m.Initialize(LanguageCode.EN));
            Assert.Equal("Выход", keyed.text);
            Assert.Equal("Выход", woken.text);
            Assert.Equal("Play", plain.text);
        }

        [Fact]
        public void LocalizedTmpTextTakesItsKeyFromItsText()
        {
            var m = Localize(("play", "Play", "Играть"), ("quit", "Quit", "Выход"));
            var text = Ui<TextMeshProUGUI>();
            // The text's content is taken as the key when the component is added.
            text.text = "play";

            var localized = text.gameObject.AddComponent<LocalizedTmpText>();
            Assert.Equal("Play", text.text);
            Await(m.Initialize(LanguageCode.RU));
            Assert.Equal("Играть", text.text);
            // UpdateTranslation swaps the key and translates at once.
            localized.UpdateTranslation("quit");
            Assert.Equal("Выход", text.text);
            var blank = Ui<TextMeshProUGUI>();
            // With no starting text, the key comes from UpdateTranslation, and both texts follow
            // the switch back to English.
            blank.gameObject.AddComponent<LocalizedTmpText>().UpdateTranslation("play");
            Await(m.Initialize(LanguageCode.EN));
            Assert.Equal(("Quit", "Play"), (text.text, blank.text));
        }

        /// <summary>
        /// The object stays inactive while the key is set, so the component sees the key when it
        /// becomes active; the given text is what shows if nothing replaces it.
        /// </summary>
        private static LocalizedTextMeshProUGUI Text(string key, string text)
        {
            var gameObject = new GameObject("Text");
            gameObject.SetActive(false);
            var component = Engine.Set(gameObject.AddComponent<LocalizedTextMeshProUGUI>(), "_localizeKey", key);
            component.text = text;
            gameObject.SetActive(true);
            return component;
        }
    }
}
