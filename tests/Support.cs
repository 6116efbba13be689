using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Localization;
using MVVM;
using MVVM.Adapters.Core;
using ServiceLocator.Core;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityStandIn;
using Xunit;
using KeyValuePair = Localization.KeyValuePair;

// The engine is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the stand-in engine afresh, with no saved preferences and no registered manager.
    /// </summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            Engine.Start();
            PlayerPrefs.DeleteAll();
            Locator.Deregister<LocalizationManager>(null);
        }

        /// <summary>Steps frames until the task completes, then rethrows what it threw.</summary>
        protected static void Await(UniTask task)
        {
            Engine.StepUntil(() => task.Status.IsCompleted());
            task.GetAwaiter().GetResult();
        }

        /// <summary>A config whose languages' tables are in the Addressables catalog, as a content build puts them.</summary>
        protected static LocalizationConfig Config(params (LanguageCode language, (string key, string value)[][] tables)[] languages)
        {
            var config = ScriptableObject.CreateInstance<LocalizationConfig>();
            Engine.Set(config, "_availableLanguages", languages.Select(l => l.language).ToArray());
            return Engine.Set(config, "_localizationDatas", languages.Select(l =>
            {
                var assets = ScriptableObject.CreateInstance<LocalizationAssets>();
                assets.assets = l.tables.Select(table =>
                {
                    var asset = ScriptableObject.CreateInstance<LocalizationAsset>();
                    asset.data = table.Select(e => new KeyValuePair { key = e.key, value = e.value }).ToList();
                    return asset;
                }).ToArray();
                var guid = System.Guid.NewGuid().ToString();
                AddressablesCatalog.Add(guid, assets);
                return new LocalizationAssetsData { langCode = l.language, assetRef = new AssetReference(guid) };
            }).ToArray());
        }

        /// <summary>
        /// The app's root as a scene holds it: AppInstaller and a MonoServicesRegistrator listing a
        /// LocalizationRegistrator; activating it starts the app.
        /// </summary>
        protected static GameObject AppRoot(LocalizationConfig config)
        {
            var root = new GameObject("App");
            root.SetActive(false);
            var localization = Engine.Set(root.AddComponent<LocalizationRegistrator>(), "_localizationConfig", config);
            var services = Engine.Set(root.AddComponent<MonoServicesRegistrator>(), "_registrators", new BaseMonoServicesRegistrator[] { localization });
            Engine.Set(root.AddComponent<AppInstaller>(), "_monoServicesRegistrator", services);
            return root;
        }

        /// <summary>Starts the app with one table in English and Russian, loaded in English.</summary>
        protected static LocalizationManager Localize(params (string key, string en, string ru)[] entries)
        {
            AppRoot(Config(
                (LanguageCode.EN, new[] { entries.Select(e => (e.key, e.en)).ToArray() }),
                (LanguageCode.RU, new[] { entries.Select(e => (e.key, e.ru)).ToArray() }))).SetActive(true);
            var manager = Locator.GetService<LocalizationManager>();
            Await(manager.Initialize(LanguageCode.EN));
            return manager;
        }

        /// <summary>The inspector's link from a view to a view model's property.</summary>
        protected static SyncReactiveProperty<T> Link<T>(ReactiveProperty<T> property)
        {
            return Link(new SyncReactiveProperty<T>(), property);
        }

        protected static SyncReactiveEvent Link(ReactiveEvent reactiveEvent)
        {
            return Link(new SyncReactiveEvent(), reactiveEvent);
        }

        private static TLink Link<TLink>(TLink link, object member)
        {
            var viewModel = new GameObject("ViewModel").AddComponent<ViewModel>();
            viewModel.Member = member;
            return Engine.Set(Engine.Set(link, "_viewModel", viewModel), "_member", nameof(ViewModel.Member));
        }

        /// <summary>Adds a view to a new GameObject, sets its serialized fields as a scene holds them, then activates it.</summary>
        protected static TView Show<TView>(params (string field, object value)[] fields) where TView : MonoBehaviour
        {
            var gameObject = new GameObject(typeof(TView).Name);
            gameObject.SetActive(false);
            var view = gameObject.AddComponent<TView>();
            foreach (var (field, value) in fields)
            {
                Engine.Set(view, field, value);
            }

            gameObject.SetActive(true);
            return view;
        }

        /// <summary>A UI component on a new, active GameObject.</summary>
        protected static T Ui<T>() where T : Component
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }

    public class ViewModel : MonoBehaviour
    {
        public object Member;
    }

    /// <summary>An adapter that records the values and calls that a view hands it.</summary>
    public class Recorder<T> : IMonoEnableDisableAdapter<T>, IMonoLifetimeAdapter<T>
    {
        public readonly List<string> Calls = new List<string>();
        public readonly List<T> Values = new List<T>();

        public void OnValueChanged(T value) => Values.Add(value);
        public void OnEnable(T value) => Calls.Add($"OnEnable {value}");
        public void OnDisable() => Calls.Add("OnDisable");
        public void OnStart(T value) => Calls.Add($"OnStart {value}");
        public void OnDestroy() => Calls.Add("OnDestroy");
    }
}
