using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Adapters;
using Adapters.IntAdapters;
using Localization;
using MVVM;
using MVVM.Adapters.Bool;
using MVVM.Adapters.Color;
using MVVM.Adapters.Core;
using MVVM.Adapters.Date;
using MVVM.Adapters.Enums;
using MVVM.Adapters.Float;
using MVVM.Adapters.Int;
using MVVM.Adapters.MinMax;
using MVVM.Adapters.Sprite;
using MVVM.Adapters.String;
using MVVM.Adapters.Texture;
using MVVM.TimeSpan;
using MVVM.Utils;
using MVVM.Views;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Tests
{
    public class AdapterTests : EngineTest
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test runs under the invariant
        /// culture: "{0:F1}" gives "2.7" with a dot, and dates format as 03/05/2024.
        /// </summary>
        public AdapterTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void TextAdaptersWriteTheFormattedValue()
        {
            var t = new[] { Text(), Text(), Text(), Text() };
            new IntToTextAdapter { format = "x{0}", text = t[0] }.OnValueChanged(7);
            new FloatToTextAdapter { format = "{0:F1}", text = t[1] }.OnValueChanged(2.71f);
            new StringToTextAdapter { text = t[2] }.OnValueChanged("hi");
            // The separator groups thousands, so 1234567 becomes 1.234.567, and _format then adds
            // " gold".
            new IntToTextWithSeparatorAdapter { _text = t[3], _separator = ".", _format = "{0} gold" }.OnValueChanged(1234567);
            Assert.Equal(new[] { "x7", "2.7", "hi", "1.234.567 gold" }, t.Select(x => x.text));

            var f = new[] { Ui<TMP_InputField>(), Ui<TMP_InputField>(), Ui<TMP_InputField>() };
            // These adapters keep their targets in private fields, so With writes them by name.
            With(new IntToInputFieldAdapter(), ("_inputField", f[0]), ("_format", "#{0}")).OnValueChanged(3);
            With(new FloatToInputFieldAdapter(), ("_inputField", f[1])).OnValueChanged(1.5f);
            With(new StringToInputFieldAdapter(), ("_inputField", f[2])).OnValueChanged("abc");
            Assert.Equal(new[] { "#3", "1.5", "abc" }, f.Select(x => x.text));
        }

        [Fact]
        public void AbbreviationsPickTheUnitAndShowAtOnceWithNoDuration()
        {
            // Worked values: 1234567890 shows three decimals as "1.235B", 2345678 two as "2.35M",
            // 123456 as "123.46K", and 99999 stays plain.
            Assert.Equal(new[] { "1.235B", "2.35M", "123.46K", "99999" }, new[] { 1234567890, 2345678, 123456, 99999 }.Select(v => v.ToAbbreviation()));
            // minimalThousandValue 5 lets 5000 abbreviate to "5K". BillionRoundDigits 1 cuts
            // 1234567890 to "1.2B".
            Assert.Equal(("5K", "1.2B"), (5000.ToAbbreviation(minimalThousandValue: 5), 1234567890.ToAbbreviation(new() { BillionRoundDigits = 1 })));

            var text = Text();
            var adapter = With(new IntToAbbreviationTextAdapter(), ("_text", text), ("_format", "x{0}"));
            // Every value is in the text right after OnValueChanged, with no frame step. 45000
            // stays plain under the default thresholds, while 150000 becomes "150K".
            Assert.Equal(new[] { "x45000", "x2.35M", "x150K", "x1.5B" }, Shown(adapter.OnValueChanged, text, 45000, 2345678, 150000, 1500000000));
        }

        [Fact]
        public void LocalizedTextsFollowTheLanguageWhileEnabled()
        {
            var manager = Localized();
            var (level, coins, title, count) = (Text(), Text(), Text(), new ReactiveProperty<int>(1));
            var views = new MonoBehaviour[]
            {
                Show<IntHandlerView>(("_data", Link(new ReactiveProperty<int>(150000))), ("_adapter", new IntToLocalizedTextAdapter { text = level, key = "level", _useAbbreviation = true })),
                Show<IntHandlerView>(("_data", Link(count)), ("_adapter", new IntToPluralLocalizedTextAdapter { text = coins, key = "coin" })),
                Show<StringHandlerView>(("_data", Link(new ReactiveProperty<string>("title"))), ("_adapter", new StringToLocalizedTextAdapter { text = title })),
            };
            // Showing the views writes English text at once: 150000 is abbreviated inside "Level
            // {0}", and count 1 picks the coin_one form.
            Assert.Equal(("Level 150K", "one 1", "Shop"), (level.text, coins.text, title.text));

            Await(manager.Initialize(LanguageCode.RU));
            Assert.Equal(("Уровень 150K", "1 монета", "Магазин"), (level.text, coins.text, title.text));
            // Russian plurals: 2 and 4 take the coin_few form, while 0, 5 and -1 take coin_many.
            Assert.Equal(new[] { "2 монеты", "4 монеты", "0 монет", "5 монет", "-1 монет" }, Shown(v => count.Value = v, coins, 2, 4, 0, 5, -1));

            Array.ForEach(views, v => v.gameObject.SetActive(false));
            Await(manager.Initialize(LanguageCode.EN));
            // Once disabled, the views no longer follow the language, so the Russian texts stay
            // after switching back to English.
            Assert.Equal(("Уровень 150K", "-1 монет", "Магазин"), (level.text, coins.text, title.text));
        }

        [Fact]
        public void StringToLocalizedTextHandsItsKeyToALocalizedText()
        {
            var manager = Localized();
            // The LocalizedTextMeshProUGUI starts with the key "gold". The view then hands it
            // "title" as its key, so it shows "Shop" rather than the gold text.
            var text = Show<LocalizedTextMeshProUGUI>(("_localizeKey", "gold"));
            var view = Show<StringHandlerView>(("_data", Link(new ReactiveProperty<string>("title"))), ("_adapter", new StringToLocalizedTextAdapter { text = text }));
            Assert.Equal("Shop", text.text);
            Await(manager.Initialize(LanguageCode.RU));
            Assert.Equal("Магазин", text.text);
            // Only the handler view is disabled. The localized text itself stays enabled and keeps
            // following the language, so it returns to "Shop".
            view.gameObject.SetActive(false);
            Await(manager.Initialize(LanguageCode.EN));
            Assert.Equal("Shop", text.text);
        }

        [Fact]
        public void KeyedAndTimeTextsFillTheirLocalizedFormat()
        {
            Localized();
            var text = Text();
            new IntToLocalizedTextWithSeparatorAdapter { _text = text, _localizationKey = "gold" }.OnValueChanged(1234567);
            // With no separator set, 1234567 is grouped with spaces and placed into the "gold"
            // format.
            Assert.Equal("Gold: 1 234 567", text.text);
            // _dateFormat takes the date as {0} and the time as {1}, giving "03/05/2024 at 14:07",
            // and the "ends" key then wraps the result.
            With(new DateTimeToLocalizedTextAdapter(), ("_text", text), ("_key", "ends"), ("_dateFormat", "{0} at {1}")).OnValueChanged(new DateTime(2024, 3, 5, 14, 7, 0));
            Assert.Equal("Ends 03/05/2024 at 14:07", text.text);

            var span = With(new TimeSpanToLocalizedTextAdapter(), ("_text", text), ("_key", "ends"));
            // OnValueChanged has TimeSpan and int overloads, so Shown needs its type argument to
            // pick one. 2 minutes gives "2m", and 59 seconds gives "59s".
            Assert.Equal(new[] { "Ends 2m", "Ends 59s" }, Shown<TimeSpan>(span.OnValueChanged, text, TimeSpan.FromMinutes(2)).Concat(Shown<int>(span.OnValueChanged, text, 59)));
            With(span, ("_key", ""));
            // With _key cleared, the bare time text is written without the "Ends" wrapper, for
            // example 125 seconds as "2m 5s".
            Assert.Equal(new[] { "1h", "2m 5s" }, Shown<TimeSpan>(span.OnValueChanged, text, TimeSpan.FromHours(1)).Concat(Shown<int>(span.OnValueChanged, text, 125)));

            // At most the two largest units are shown, and the second is dropped when it is zero:
            // 86400 gives "1d", 90000 gives "1d 1h", 3660 gives "1h 1m".
            Assert.Equal(new[] { "1d", "1d 1h", "1h", "1h 1m", "2m", "2m 5s" }, Shown(new IntToTimeTextAdapter { text = text }.OnValueChanged, text, 86400, 90000, 3600, 3660, 120, 125));
            // The fraction is dropped, so 59.9 seconds shows as "59s" and not as one minute.
            Assert.Equal(new[] { "59s" }, Shown(new FloatToTimeTextAdapter { text = text }.OnValueChanged, text, 59.9f));
            // The format is picked by size: 90061 (1d 1h 1m 1s) uses DDHHMM, 3725 (1h 2m 5s) uses
            // HHMMSS, 125 uses MMSS, and 5 uses Seconds.
            Assert.Equal(new[] { "1:1:1", "1-2-5", "2'5", "5s" }, new[] { 90061, 3725, 125, 5 }.Select(TextUtils.GetLocalizedTime));
        }

        [Fact]
        public void FloatToSliderAppliesLinkedLimitsBeforeTheValue()
        {
            var (slider, text) = (Ui<Slider>(), Text());
            var limits = new ReactiveProperty<MinMaxValue>(new MinMaxValue { max = 200000 });
            var value = new ReactiveProperty<float>(150000);
            Show<FloatHandlerView>(("_data", Link(value)), ("_adapter", new FloatToSliderAdapter { slider = slider, text = text, limits = Link(limits) }));
            // The slider starts with a 0..1 range and clamps its value. If 150000 were set before
            // the linked max of 200000, it would be clamped to 1, so the limits must be applied
            // first.
            Assert.Equal((150000f, 200000f, "150K/200K"), (slider.value, slider.maxValue, text.text));
            limits.Value = new MinMaxValue { min = 10, max = 500000 };
            value.Value = 400000;
            // Min and max change together, and the following 400000 fits the new 500000 limit,
            // shown as "400K/500K".
            Assert.Equal((10f, 400000f, "400K/500K"), (slider.minValue, slider.value, text.text));

            var adapter = new FloatToSliderAdapter { slider = Ui<Slider>(), text = text, roundDigits = 1, format = "{0} of {1}", useAbbreviation = false, limits = new SyncReactiveProperty<MinMaxValue>() };
            Show<FloatHandlerView>(("_data", Link(new ReactiveProperty<float>(0.456f))), ("_adapter", adapter));
            // A fresh limits property leaves the slider's own 0..1 range, so 0.456 is kept.
            // roundDigits rounds only the text, to "0.5", and the max shows as 1.
            Assert.Equal((0.456f, "0.5 of 1"), (adapter.slider.value, text.text));
        }

        [Fact]
        public void SliderValueAdaptersNotifyUnlessSetWithoutNotify()
        {
            var (slider, text, heard) = (Ui<Slider>(), Text(), new List<float>());
            slider.maxValue = 200000;
            slider.onValueChanged.AddListener(heard.Add);
            var ints = With(new IntToSliderValueAdapter(), ("_slider", slider), ("_text", text));
            Assert.Equal(new[] { "150K/200K" }, Shown(ints.OnValueChanged, text, 150000));
            // With mutates the same adapter, so from here on ints sets the slider without
            // notifying.
            Assert.Equal(new[] { "120K/200K" }, Shown(With(ints, ("_setValueWithoutNotify", true)).OnValueChanged, text, 120000));
            var smoothInts = With(new IntToSliderValueSmoothAdapter(), ("_slider", slider), ("_text", text), ("_setValueWithoutNotify", true));
            // Even the smooth adapter writes its text at once here: the assertion reads
            // "110K/200K" right after the call.
            Assert.Equal(new[] { "110K/200K" }, Shown(smoothInts.OnValueChanged, text, 110000));
            // This field list is shared by the plain and smooth float adapters. Abbreviation is
            // off, so the max is shown in full as 200000.
            var fields = new (string, object)[] { ("_slider", slider), ("_text", text), ("_format", "{0} of {1}"), ("_useAbbreviation", false), ("_roundDigits", 1) };
            var floats = With(new FloatToSliderValueAdapter(), fields);
            Assert.Equal(new[] { "2.3 of 200000" }, Shown(floats.OnValueChanged, text, 2.345f));
            Assert.Equal(new[] { "7 of 200000" }, Shown(With(floats, ("_setValueWithoutNotify", true)).OnValueChanged, text, 7f));
            var smoothFloats = With(With(new FloatToSliderValueSmoothAdapter(), fields), ("_setValueWithoutNotify", true));
            Assert.Equal(new[] { "8 of 200000" }, Shown(smoothFloats.OnValueChanged, text, 8f));
            Assert.Equal(8f, slider.value);
            // Only the notifying sets reach the listener: 150000 and 2.345. The writes of 120000,
            // 110000, 7 and 8 all went through SetValueWithoutNotify.
            Assert.Equal(new[] { 150000f, 2.345f }, heard);

            With(new MinMaxToSliderAdapter(), ("_slider", slider)).OnValueChanged(new MinMaxValue { min = 10, max = 20 });
            Assert.Equal((10f, 20f), (slider.minValue, slider.maxValue));
        }

        [Fact]
        public void BoolAdaptersSetTheirTargetsState()
        {
            var (shown, hidden) = (new GameObject(), new GameObject());
            var (button, inverted, group) = (Ui<Button>(), Ui<Button>(), Ui<CanvasGroup>());
            var (heard, handler) = (new List<bool>(), new UnityEvent<bool>());
            handler.AddListener(heard.Add);
            var adapters = new IAdapter<bool>[]
            {
                With(new BoolGameObjectSetActiveAdapter(), ("_gameObject", shown)),
                With(new BoolGameObjectSetActiveInvertedAdapter(), ("_gameObject", hidden)),
                With(new BoolToButtonInteractableAdapter(), ("_button", button)),
                With(new BoolToButtonInteractableInvertedAdapter(), ("_button", inverted)),
                With(new BoolToCanvasGroupAdapter(), ("_canvasGroup", group)),
                new BoolUnityEventAdapter { _handler = handler },
                new BoolUnityEventInvertedAdapter { _handler = handler },
            };
            // Each pass sends the same value to every adapter. The inverted ones write the
            // opposite, and the canvas group alpha goes to 0 or 1.
            foreach (var value in new[] { false, true })
            {
                Array.ForEach(adapters, a => a.OnValueChanged(value));
                Assert.Equal((value, !value, value, !value, value ? 1f : 0f), (shown.activeSelf, hidden.activeSelf, button.interactable, inverted.interactable, group.alpha));
            }

            // On each pass the plain event adapter runs before the inverted one, giving false,
            // true for the false pass and then true, false for the true pass.
            Assert.Equal(new[] { false, true, true, false }, heard);
            var clips = new BoolAnimationAdapter { animation = Ui<Animation>(), trueAnimName = "open", falseAnimName = "" };
            clips.OnValueChanged(true);
            Assert.True(clips.animation.IsPlaying("open"));
            clips.OnValueChanged(false);
            // falseAnimName is empty, and after false the "open" clip is still reported as
            // playing.
            Assert.True(clips.animation.IsPlaying("open"));
        }

        [Fact]
        public void RoutingAdaptersPickBranchesAndTargetsByTheValue()
        {
            var (yes, no) = (new Branch(), new Branch());
            var router = With(new BoolValueAdapter(), ("_trueValueAdapter", yes), ("_falseValueAdapter", no));
            router.OnValueChanged(true);
            router.OnValueChanged(false);
            With(router, ("_falseValueAdapter", null)).OnValueChanged(false);
            // The branch that gets the value receives OnValueChanged, and the other branch is
            // disposed. With the false branch set to null, false only disposes the true branch.
            Assert.Equal(new[] { "True", "Dispose", "Dispose" }, yes);
            Assert.Equal(new[] { "Dispose", "False" }, no);

            var (up, down) = (new Recorder<bool>(), new Recorder<bool>());
            var sign = With(new IntSignValueAdapter(), ("_increaseValueAdapter", up), ("_decreaseValueAdapter", down));
            Array.ForEach(new[] { -3, 4, 4, 9 }, sign.OnValueChanged);
            // Only the true reports each recorder received are counted: two on the increase side
            // and one on the decrease side for -3, 4, 4, 9.
            Assert.Equal((2, 1), (up.Values.Count(v => v), down.Values.Count(v => v)));

            var targets = new[] { new GameObject(), new GameObject(), new GameObject() };
            var activate = With(new IntToActivateGameObjectArray(), ("_targets", targets));
            // A count of 2 activates the first two targets and deactivates the rest. A count of 0
            // then deactivates all of them.
            activate.OnValueChanged(2);
            Assert.Equal(new[] { true, true, false }, targets.Select(t => t.activeSelf));
            activate.OnValueChanged(0);
            Assert.DoesNotContain(targets, t => t.activeSelf);

            // IntSpriteData is a private nested type, so its array and entries are built through
            // reflection. Each entry pairs a value with a sprite.
            var type = typeof(IntToImageFromSpriteArray).GetNestedType("IntSpriteData", BindingFlags.NonPublic);
            var (sprites, values) = (new[] { new Sprite(), new Sprite() }, Array.CreateInstance(type, 2));
            for (var i = 0; i < 2; i++)
            {
                values.SetValue(With(Activator.CreateInstance(type), ("value", i + 1), ("sprite", sprites[i])), i);
            }

            var image = Ui<Image>();
            var pick = With(new IntToImageFromSpriteArray(), ("_values", values), ("_image", image));
            pick.OnValueChanged(2);
            // No entry has the value 7, so the image keeps the sprite picked for 2.
            pick.OnValueChanged(7);
            Assert.Same(sprites[1], image.sprite);
        }

        [Fact]
        public void ComponentAdaptersSetTheirProperty()
        {
            // The image is given a RectTransform so that SetNativeSize has a rect to size.
            var (image, text, color) = (new GameObject("I", typeof(RectTransform)).AddComponent<Image>(), Text(), new Color(1, 0, 0, 0.5f));
            new ColorToImageAdapter { image = image }.OnValueChanged(color);
            new ColorToTextAdapter { text = text }.OnValueChanged(color);
            Assert.Equal((color, color), (image.color, text.color));

            var (sprite, renderer) = (Sprite.Create(new Texture2D(30, 20), new Rect(0, 0, 30, 20), default), Ui<SpriteRenderer>());
            new SpriteToImageAdapter { image = image, setNativeSize = true }.OnValueChanged(sprite);
            new SpriteToSpriteRendererAdapter { renderer = renderer }.OnValueChanged(sprite);
            // The sprite covers 30 by 20 pixels, so native size makes the image's rect 30 wide.
            Assert.Equal((sprite, sprite, 30f), (image.sprite, renderer.sprite, ((RectTransform)image.transform).rect.width));
            var (raw, texture) = (new GameObject("R", typeof(RectTransform)).AddComponent<RawImage>(), new Texture2D(64, 32));
            new Texture2DToRawImageAdapter { image = raw, setNativeSize = true }.OnValueChanged(texture);
            Assert.Equal((texture, 32f), ((Texture2D)raw.texture, ((RectTransform)raw.transform).rect.height));

            var group = Ui<CanvasGroup>();
            // reversed writes 1 - value, so 0.25 becomes a fill of 0.75. Without reversed, the
            // second adapter writes 0.25 unchanged.
            new FloatToFillAmountAdapter { image = image, reversed = true }.OnValueChanged(0.25f);
            With(new FloatToCanvasGroupAdapter(), ("_canvasGroup", group)).OnValueChanged(0.4f);
            Assert.Equal((0.75f, 0.4f), (image.fillAmount, group.alpha));
            new FloatToFillAmountAdapter { image = image }.OnValueChanged(0.25f);
            Assert.Equal(0.25f, image.fillAmount);
        }

        [Fact]
        public void EventAdaptersInvokeTheirHandlers()
        {
            var heard = new List<string>();
            KeyValueData<LanguageCode, UnityEvent> Pair(LanguageCode key, string name)
            {
                var handler = new UnityEvent();
                handler.AddListener(() => heard.Add(name));
                return With(new KeyValueData<LanguageCode, UnityEvent>(), ("Key", key), ("Value", handler));
            }

            var enums = With(new EnumToUnityEventAdapter<LanguageCode>(), ("handlers", new[] { Pair(LanguageCode.EN, "a"), Pair(LanguageCode.RU, "b"), Pair(LanguageCode.EN, "c") }));
            // Every pair whose key matches fires, so EN runs both "a" and "c". DE has no pair and
            // runs nothing.
            enums.OnValueChanged(LanguageCode.EN);
            enums.OnValueChanged(LanguageCode.DE);
            var (ints, strings) = (new UnityEvent<int>(), new UnityEvent<string>());
            ints.AddListener(v => heard.Add("i" + v));
            strings.AddListener(heard.Add);
            // Null handlers are skipped, and a handler listed twice fires twice, giving "i5" two
            // times.
            new IntUnityEventAdapter { _handlers = new[] { ints, null, ints } }.OnValueChanged(5);
            new StringUnityEventAdapter { _handlers = new[] { null, strings } }.OnValueChanged("go");
            Assert.Equal(new[] { "a", "c", "i5", "i5", "go" }, heard);
        }

        [Fact]
        public void StringToInstantiateObjectKeepsOneInstanceUnderTheRoot()
        {
            var root = new GameObject().transform;
            var adapter = With(new StringToInstantiateObjectAdapter(), ("_root", root), ("_prefabs", new List<GameObject> { new GameObject("coin"), new GameObject("gem") }));
            adapter.OnValueChanged("coin");
            adapter.OnValueChanged("gem");
            // Both clones are children here: the coin clone replaced by "gem" stays until the
            // frame step ends, since Destroy is deferred.
            Assert.Equal(new[] { "coin(Clone)", "gem(Clone)" }, Children(root));
            Engine.Step();
            // No prefab is named "unknown", and after the step the gem clone is still the only
            // child.
            adapter.OnValueChanged("unknown");
            Engine.Step();
            Assert.Equal(new[] { "gem(Clone)" }, Children(root));
        }

        /// <summary>
        /// Lists the children's names in sibling order.
        /// </summary>
        private static IEnumerable<string> Children(Transform root) => Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).gameObject.name);

        private static TextMeshProUGUI Text() => Ui<TextMeshProUGUI>();

        /// <summary>
        /// Writes each named field through Engine.Set and returns the same instance, so later With
        /// calls change the adapter that was already built.
        /// </summary>
        private static T With<T>(T target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields)
            {
                Engine.Set(target, field, value);
            }

            return target;
        }

        /// <summary>
        /// Reads the text right after each set, so a change is only seen if it was written at once.
        /// ToArray runs the sets in order before the result is compared.
        /// </summary>
        private static string[] Shown<T>(Action<T> set, TMP_Text text, params T[] values)
        {
            return values.Select(v =>
            {
                set(v);
                return text.text;
            }).ToArray();
        }

        private static LocalizationManager Localized()
        {
            // Each entry is a key and its text, and these keys get the "TimerFormat." prefix
            // below.
            var timer = "Days={0}d,DaysAndHours={0}d {1}h,Hours={0}h,HoursAndMinutes={0}h {1}m,Minutes={0}m,MinutesAndSeconds={0}m {1}s,Seconds={0}s,DDHHMM={0}:{1}:{2},HHMMSS={0}-{1}-{2},MMSS={0}'{1}";
            var texts = "level=Level {0}=Уровень {0},coin_one=one {0}={0} монета,coin_few=few {0}={0} монеты,coin_many=many {0}={0} монет,title=Shop=Магазин,gold=Gold: {0},ends=Ends {0}";
            // Each entry splits on '=' into a key, the English text (second part) and the Russian
            // text (last part). An entry with a single '=' gives the same text in both languages,
            // and no text may contain ',' or '='.
            return Localize(timer.Split(',').Select(e => "TimerFormat." + e).Concat(texts.Split(',')).Select(e => e.Split('=')).Select(e => (e[0], e[1], e[^1])).ToArray());
        }

        /// <summary>
        /// Records OnValueChanged and Dispose calls as strings, so a test can check which branch
        /// got which call and in what order.
        /// </summary>
        private class Branch : List<string>, IAdapter<bool>, IDisposable
        {
            public void OnValueChanged(bool value) => Add(value.ToString());
            public void Dispose() => Add("Dispose");
        }
    }
}
