// Does Unity's part for the app: starts the stand-in engine, loads the app's root as a scene holds it, runs the
// frames, then binds a view to a view model and prints what its texts show in English and in Russian.
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using Localization;
using MVVM;
using MVVM.Adapters.Int;
using MVVM.Views;
using ServiceLocator.Core;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityStandIn;
using KeyValuePair = Localization.KeyValuePair;

Engine.Start();

// The content build: each language's tables, in the Addressables catalog.
var localizationDatas = new[]
{
    Language(LanguageCode.EN, new[] { ("title", "Shop") }, new[] { ("coins_one", "{0} coin"), ("coins_few", "{0} coins"), ("coins_many", "{0} coins") }),
    Language(LanguageCode.RU, new[] { ("title", "Магазин") }, new[] { ("coins_one", "{0} монета"), ("coins_few", "{0} монеты"), ("coins_many", "{0} монет") }),
};
var config = ScriptableObject.CreateInstance<LocalizationConfig>();
Engine.Set(config, "_localizationDatas", localizationDatas);
Engine.Set(config, "_availableLanguages", new[] { LanguageCode.EN, LanguageCode.RU });

// The first scene: the app's root, loaded inactive, its fields set, then activated.
var root = new GameObject("App");
root.SetActive(false);
var localizationRegistrator = Engine.Set(root.AddComponent<LocalizationRegistrator>(), "_localizationConfig", config);
var registrator = Engine.Set(root.AddComponent<MonoServicesRegistrator>(), "_registrators", new BaseMonoServicesRegistrator[] { localizationRegistrator });
Engine.Set(root.AddComponent<AppInstaller>(), "_monoServicesRegistrator", registrator);
root.SetActive(true);

var localizationManager = Locator.GetService<LocalizationManager>();
Await(localizationManager.Initialize(LanguageCode.EN));

// The next scene: a title and a coin counter bound to a view model.
var viewModel = new GameObject("ViewModel").AddComponent<WalletViewModel>();
var screen = new GameObject("Screen");
screen.SetActive(false);
var title = Engine.Set(AddChild<LocalizedTextMeshProUGUI>(screen), "_localizeKey", "title");
var coins = AddChild<TextMeshProUGUI>(screen);
var link = Engine.Set(Engine.Set(new SyncReactiveProperty<int>(), "_viewModel", viewModel), "_member", nameof(WalletViewModel.Coins));
Engine.Set(Engine.Set(AddChild<IntHandlerView>(screen), "_data", link), "_adapter", new IntToPluralLocalizedTextAdapter { text = coins, key = "coins" });
screen.SetActive(true);

foreach (var value in new[] { 1, 3, 25 })
{
    viewModel.Coins.Value = value;
    Console.WriteLine($"EN: {title.text} | {coins.text}");
}

Await(localizationManager.Initialize(LanguageCode.RU));
Console.WriteLine($"RU: {title.text} | {coins.text}");
viewModel.Coins.Value = 2;
Console.WriteLine($"RU: {title.text} | {coins.text}");

static void Await(UniTask task)
{
    Engine.StepUntil(() => task.Status.IsCompleted());
    task.GetAwaiter().GetResult();
}

static T AddChild<T>(GameObject parent) where T : Component
{
    var child = new GameObject(typeof(T).Name);
    child.transform.SetParent(parent.transform);
    return child.AddComponent<T>();
}

static LocalizationAssetsData Language(LanguageCode language, params (string key, string value)[][] tables)
{
    var assets = ScriptableObject.CreateInstance<LocalizationAssets>();
    assets.langCode = language;
    assets.assets = tables.Select(table =>
    {
        var asset = ScriptableObject.CreateInstance<LocalizationAsset>();
        asset.langCode = language;
        asset.data = table.Select(e => new KeyValuePair { key = e.key, value = e.value }).ToList();
        return asset;
    }).ToArray();
    var guid = Guid.NewGuid().ToString("N");
    AddressablesCatalog.Add(guid, assets);
    return new LocalizationAssetsData { langCode = language, assetRef = new AssetReference(guid) };
}

internal class WalletViewModel : MonoBehaviour
{
    public ReactiveProperty<int> Coins = new ReactiveProperty<int>();
}
