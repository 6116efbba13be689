/*
 * Checks views that link a view model's reactive property or event to adapters: when values are
 * delivered, which lifecycle calls reach an adapter, and the test context entries. It also covers
 * array and condition adapters, compare types, event adapters, an async list view that spawns item
 * views from a template, and grid row counts. ReactiveValue notifications and UITimer are covered
 * too. Show and Link from the shared test base set a view's serialized fields by name before
 * activation. Recorder and Tap capture what the adapters receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Adapters.EventAdapters;
using MVVM;
using MVVM.Adapters.Bool;
using MVVM.Adapters.Color;
using MVVM.Adapters.Core;
using MVVM.Adapters.Date;
using MVVM.Adapters.Float;
using MVVM.Adapters.MinMax;
using MVVM.Adapters.Sprite;
using MVVM.Adapters.String;
using MVVM.Views;
using MVVM.Views.Conditions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class ViewTests : EngineTest
    {
        [Fact]
        public void AdapterViewShowsValuesWhileEnabledAndForwardsLifecycle()
        {
            // Enabling delivers the starting 1 to both OnValueChanged and OnEnable.
            var property = new ReactiveProperty<int>(1);
            var recorder = new Recorder<int>();
            var view = Bind<IntHandlerView, int>(property, recorder);
            property.Value = 2;
            // Start runs on the first step, after the change to 2, so OnStart sees 2.
            Engine.Step();
            view.gameObject.SetActive(false);
            // While disabled, the view passes on no change.
            property.Value = 3;
            Assert.Equal(new[] { 1, 2 }, recorder.Values);
            // Re-enabling delivers the held 3 through OnEnable and OnValueChanged; destroying
            // sends OnDisable and then OnDestroy, and 4 reaches nothing.
            view.gameObject.SetActive(true);
            Object.Destroy(view.gameObject);
            Engine.Step();
            property.Value = 4;
            Assert.Equal(new[] { 1, 2, 3 }, recorder.Values);
            Assert.Equal(new[] { "OnEnable 1", "OnStart 2", "OnDisable", "OnEnable 3", "OnDisable", "OnDestroy" }, recorder.Calls);
        }

        [Fact]
        public void EveryHandlerViewDeliversItsLinkedValue()
        {
            // Each view delivers its starting value on activation and the next one on change.
            Delivers<BoolHandlerView, bool>(true, false);
            Delivers<IntHandlerView, int>(1, 2);
            Delivers<FloatHandlerView, float>(0.5f, 2f);
            Delivers<StringHandlerView, string>("a", "b");
            Delivers<ColorHandlerView, Color>(Color.white, new Color(1, 0, 0));
            // A null sprite as the first value is delivered as well.
            Delivers<SpriteHandlerView, Sprite>(null, Sprite.Create(Texture2D.whiteTexture, default, default));
            Delivers<DateTimeHandlerView, DateTime>(new DateTime(2020, 1, 2), DateTime.MaxValue);
            Delivers<EnumHandlerView<CompareType>, CompareType>(CompareType.Less, CompareType.Equal);
            Delivers<TimeSpanHandlerView, TimeSpan>(TimeSpan.FromSeconds(5), TimeSpan.Zero);
            Delivers<Vector2IntHandlerView, Vector2Int>(new Vector2Int(1, 2), new Vector2Int(3, 4));
            Delivers<IntSmoothHandlerView, IntSmoothValueData>(new IntSmoothValueData(1), new IntSmoothValueData(2, false));
            Delivers<FloatSmoothHandlerView, FloatSmoothValueData>(new FloatSmoothValueData(1f), new FloatSmoothValueData(2f));
        }

        [Fact]
        public void ContextMenuEntriesPushTheirTestValues()
        {
            var bools = new Recorder<bool>();
            var boolView = Bind<BoolHandlerView, bool>(new ReactiveProperty<bool>(), bools);
            // The initial false is recorded first, then the two test values.
            boolView.TestTrue();
            boolView.TestFalse();
            Assert.Equal(new[] { false, true, false }, bools.Values);
            var ints = new Recorder<int>();
            // The starting -1 comes first; Test's value is only checked against a range.
            Bind<IntHandlerView, int>(new ReactiveProperty<int>(-1), ints).Test();
            Assert.InRange(ints.Values[1], 0, 99);
            var strings = new Recorder<string>();
            Bind<StringHandlerView, string>(new ReactiveProperty<string>(), strings).Test();
            Assert.Equal("Test", strings.Values[1]);
            var sprites = new Recorder<Sprite>();
            Bind<SpriteHandlerView, Sprite>(new ReactiveProperty<Sprite>(), sprites).Test();
            Assert.Same(Texture2D.whiteTexture, sprites.Values[1].texture);
            var floats = new Recorder<float>();
            var floatView = Bind<FloatHandlerView, float>(new ReactiveProperty<float>(), floats);
            // Twenty rounds of both entries; each value is checked against its range, and at least
            // one of the 0-to-100 values must exceed 1.
            for (var i = 0; i < 20; i++)
            {
                floatView.Test0100();
                Assert.InRange(floats.Values.Last(), 0, 100);
                floatView.Test01();
                Assert.InRange(floats.Values.Last(), 0, 1);
            }

            Assert.Contains(floats.Values, v => v > 1);
        }

        [Fact]
        public void ArrayViewAndAdaptersFanOutEachValueInOrder()
        {
            var log = new List<string>();
            var property = new ReactiveProperty<bool>(true);
            // The starting true reaches a then b, then the change to false does the same, then
            // TestTrue, each in array order.
            var view = Show<BoolArrayHandlerView>(("_data", Link(property)), ("_adapters", new IAdapter[] { new Tap<bool>(log, "a"), new Tap<bool>(log, "b") }));
            property.Value = false;
            view.TestTrue();
            Assert.Equal(new[] { "a True", "b True", "a False", "b False", "a True", "b True" }, log);
            // Each array adapter type passes one value to its two taps in order.
            Fans(new BoolArrayAdapter(), true);
            Fans(new IntArrayAdapter(), 7);
            Fans(new ColorArrayAdapter(), Color.white);
            Fans(new FloatArrayAdapter(), 0.5f);
            Fans(new MinMaxArrayAdapter(), new MinMaxValue { min = 1, max = 2 });
            Fans(new SpriteArrayAdapter(), (Sprite)null);
            Fans(new StringArrayAdapter(), "s");
        }

        [Fact]
        public void ConditionViewsAndAdapterPassTheCheckToTheirBoolAdapter()
        {
            var checks = new Recorder<bool>();
            var intProperty = new ReactiveProperty<int>(3);
            // Greater than 5 gives false for 3 and true for 7; the float view's less than 0.5
            // gives false for 1 and true for 0.25; the adapter's equal to 5 gives true for 5 and
            // false for 4. All three share one recorder, hence the order asserted.
            Show<IntConditionHandlerView>(("_data", Link(intProperty)), ("_condition", Condition<IntValueCondition>(CompareType.Greater, 5)), ("_adapter", checks));
            intProperty.Value = 7;
            var floatProperty = new ReactiveProperty<float>(1f);
            Show<FloatConditionHandlerView>(("_data", Link(floatProperty)), ("_condition", Condition<FloatValueCondition>(CompareType.Less, 0.5f)), ("_adapter", checks));
            floatProperty.Value = 0.25f;
            var adapter = new IntConditionAdapter();
            adapter.Set(checks, Condition<IntValueCondition>(CompareType.Equal, 5));
            adapter.OnValueChanged(5);
            adapter.OnValueChanged(4);
            Assert.Equal(new[] { false, true, false, true, true, false }, checks.Values);
        }

        [Fact]
        public void ValueConditionsAnswerEveryCompareType()
        {
            // Turns the checks of 4, 5 and 6 into a string of T and F.
            static string Answers(Func<int, bool> check) => string.Concat(new[] { 4, 5, 6 }.Select(v => check(v) ? 'T' : 'F'));
            var answers = Enum.GetValues<CompareType>().Select(type =>
            {
                var ints = Condition<IntValueCondition>(type, 5);
                var floats = Condition<FloatValueCondition>(type, 5f);
                return $"{type} {Answers(ints.Check)} {Answers(v => floats.Check(v))}";
            });
            // Against 5, Greater gives FFT, Equal gives FTF and so on, the same for ints and
            // floats.
            Assert.Equal(new[] { "Greater FFT FFT", "Equal FTF FTF", "Less TFF TFF", "NotEqual TFT TFT", "GreaterAndEqual FTT FTT", "LessAndEqual TTF TTF" }, answers);
        }

        [Fact]
        public void RaisedEventReachesItsAdapterWhileEnabled()
        {
            var calls = 0;
            var unityEvent = new UnityEvent();
            unityEvent.AddListener(() => calls++);
            var raised = new ReactiveEvent();
            // The UnityEventAdapter's event is set by field name; the raise while the view is
            // disabled does not reach it.
            var view = Show<ReactiveEventHandlerView>(("_event", Link(raised)), ("_adapter", Engine.Set(new UnityEventAdapter(), "_event", unityEvent)));
            raised.Raise();
            view.gameObject.SetActive(false);
            raised.Raise();
            Assert.Equal(1, calls);
            // Starts a manager in English so the localized-string adapter has a table.
            Localize(("title", "Shop", "Magazin"));
            var text = Ui<TextMeshProUGUI>();
            var localized = new ReactiveEvent();
            // On raise, the adapter writes the translation of its key into the text.
            Show<ReactiveEventHandlerView>(("_event", Link(localized)), ("_adapter", Engine.Set(Engine.Set(new SetLocalizedStringEventAdapter(), "_text", text), "_localizationKey", "title")));
            localized.Raise();
            Assert.Equal("Shop", text.text);
        }

        [Fact]
        public void ListViewSpawnsItemViewsAsyncAndKeepsThemInOrder()
        {
            var root = new GameObject("Root", typeof(RectTransform)).transform;
            var template = new GameObject("Item", typeof(RectTransform)).AddComponent<NameItem>();
            template.Label = new GameObject("Label", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
            template.Label.transform.SetParent(template.transform);
            var list = Show<NamesView>(("_template", template), ("_root", root));
            // An empty range starts no spawning.
            list.AddRange(new string[0]);
            Assert.False(list.IsSpawning);
            list.Add("a");
            // Adding starts spawning, which finishes over engine steps.
            Assert.True(list.IsSpawning);
            Engine.Step();
            list.AddRange(new[] { "c", "d" });
            // Inserting at 1 while c and d are still spawning places b second.
            list.Insert(1, "b");
            Engine.Step();
            Assert.False(list.IsSpawning);
            Assert.Equal("a,b,c,d", list.Models);
            // Spawned items are parented to the root, and each item's label is a child of that
            // item.
            Assert.True(list.TryGetView(v => v.Model == "b", out var b));
            Assert.Same(root, b.transform.parent);
            Assert.Same(b.transform, b.Label.transform.parent);
            Assert.True(list.TryGetIndex(v => v.Model == "c", out var index));
            Assert.Equal(2, index);
            // A miss gives -1 and a null view.
            Assert.False(list.TryGetIndex(v => v.Model == "x", out index));
            Assert.Equal(-1, index);
            Assert.False(list.TryGetView(v => v.Model == "x", out var none));
            Assert.Null(none);
            // Replace puts z first, and RemoveAt(1) removes b, whose view is destroyed by the next
            // step.
            list.Replace(0, "z");
            list.RemoveAt(1);
            Engine.Step();
            Assert.True(b.Destroyed);
            Assert.Equal("z,c,d", list.Models);
            list.TryGetView(v => v.Model == "d", out var d);
            // Clear destroys the remaining views after a step.
            list.Clear();
            Engine.Step();
            Assert.True(d.Destroyed);
            Assert.Equal("", list.Models);
        }

        [Fact]
        public void ItemsCountInRowFollowsTheRootsGrid()
        {
            var root = new GameObject("Root", typeof(RectTransform));
            var list = Show<NamesView>(("_root", root.transform));
            // Without a grid on the root, a row holds one item.
            Assert.Equal(1, list.GetItemsCountInRow());
            var grid = root.AddComponent<GridLayoutGroup>();
            grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            grid.constraintCount = 3;
            // A fixed column count gives its count directly.
            Assert.Equal(3, list.GetItemsCountInRow());
            grid.constraint = GridLayoutGroup.Constraint.FixedRowCount;
            ((RectTransform)root.transform).rect = new Rect(0, 0, 480, 100);
            grid.padding = new RectOffset { left = 10, right = 20 };
            grid.spacing = new Vector2(10, 0);
            // With a fixed row count the width decides: 480 less 30 of padding leaves 450, and
            // with 10 of spacing four items fit.
            Assert.Equal(4, list.GetItemsCountInRow());
        }

        [Fact]
        public void ReactiveValueNotifiesOnFirstSetThenOnlyOnChange()
        {
            var recorder = new Recorder<int>();
            object boxed = new ReactiveValue<int>();
            // The adapter is set by field name on the boxed value before it is cast back.
            Engine.Set(boxed, "_adapter", recorder);
            var value = (ReactiveValue<int>)boxed;
            value.SetWithoutNotify(0);
            value.Value = 0;
            value.Value = 0;
            value.Value = 2;
            value.SetWithoutNotify(5);
            Assert.Equal(5, value.Value);
            value.Value = 5;
            value.Value = 6;
            // SetWithoutNotify never notifies here. The first Value set notifies even though it
            // equals the stored 0, and after that only changes do: the repeated 0 and the 5
            // already stored silently are skipped, while 2 and 6 are passed on.
            Assert.Equal(new[] { 0, 2, 6 }, recorder.Values);
        }

        [Fact]
        public void UITimerPassesChangesUntilDestroyed()
        {
            var property = new ReactiveProperty<int>(5);
            var recorder = new Recorder<int>();
            var timer = Show<UITimer>(("_data", Link(property)), ("_adapter", recorder));
            // Showing with a value of 5 delivers nothing; only the change to 7 and Test's 30
            // arrive, and nothing arrives after destroy.
            Assert.Empty(recorder.Values);
            property.Value = 7;
            timer.Test();
            Object.DestroyImmediate(timer.gameObject);
            property.Value = 8;
            Assert.Equal(new[] { 7, 30 }, recorder.Values);
        }

        private static TView Bind<TView, T>(ReactiveProperty<T> property, Recorder<T> recorder) where TView : MonoBehaviour
        {
            // Links the property as _data and the recorder as _adapter.
            return Show<TView>(("_data", Link(property)), ("_adapter", recorder));
        }

        private static void Delivers<TView, T>(T first, T next) where TView : BaseAdapterView<T>
        {
            var property = new ReactiveProperty<T>(first);
            var recorder = new Recorder<T>();
            Bind<TView, T>(property, recorder);
            property.Value = next;
            Assert.Equal(new[] { first, next }, recorder.Values);
        }

        private static void Fans<T>(ArrayAdapter<T> adapter, T value)
        {
            var log = new List<string>();
            adapter.Set(new IAdapter[] { new Tap<T>(log, "a"), new Tap<T>(log, "b") });
            adapter.OnValueChanged(value);
            Assert.Equal(new[] { $"a {value}", $"b {value}" }, log);
        }

        /// <summary>
        /// Sets the compare type and the threshold by field name; the threshold is boxed, so int
        /// and float conditions share this helper.
        /// </summary>
        private static T Condition<T>(CompareType type, object value) where T : new()
        {
            return Engine.Set(Engine.Set(new T(), "_compareType", type), "_value", value);
        }

        /// <summary>
        /// Logs each value with the tap's name, so fan-out order shows in one list.
        /// </summary>
        private class Tap<T>(List<string> log, string name) : IAdapter<T>
        {
            public void OnValueChanged(T value) => log.Add($"{name} {value}");
        }

        private class NameItem : BaseModelView<string>
        {
            public string Model;
            public bool Destroyed;
            public TextMeshProUGUI Label;

            /// <summary>
            /// Writes the model both to the label and to Model, which the finders compare.
            /// </summary>
            public override void SetModel(string model) => Label.text = Model = model;
            /// <summary>
            /// Marks the item so tests can see that the list destroyed it.
            /// </summary>
            private void OnDestroy() => Destroyed = true;
        }

        private class NamesView : BaseModelListViewAsync<string, NameItem>
        {
            /// <summary>
            /// Reads the labels of the list's views in order, joined by commas.
            /// </summary>
            public string Models => string.Join(",", _views.Select(v => v.Label.text));
        }
    }
}
