using System;
using System.Collections.Generic;
using System.Linq;
using Adapters;
using MVVM;
using MVVM.Adapters.Bool;
using MVVM.Adapters.Float;
using MVVM.Adapters.Int;
using MVVM.Adapters.Sprite;
using MVVM.Utils;
using MVVM.Views;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class FrameTests : EngineTest
    {
        [Fact]
        public void UniTaskAdaptersMoveOverTheDurationAndStopOnANewValueOrDestroy()
        {
            // The Text helper scales the 0 or 1 target by 100, so the text reads "100" at the end
            // and is parsed back to 1.
            Text(t => new IntToTextSmoothAdapter { text = t }, (a, v) => a.OnValueChanged(v));
            Text(t => new IntSmoothToTextSmoothAdapter { text = t }, (a, v) => a.OnValueChanged(new IntSmoothValueData(v)));
            // This adapter's text target is set by field name through Engine.Set instead of an
            // initializer.
            Text(t => Engine.Set(new IntToAbbreviationTextAdapter(), "_text", t), (a, v) => a.OnValueChanged(v));
            var group = Ui<CanvasGroup>();
            var fade = new FloatToCanvasGroupSmoothAdapter { canvasGroup = group };
            // Destroying the group's GameObject is the last step of Animates, after which alpha
            // must stay where it was.
            Animates(fade, fade.OnValueChanged, () => group.alpha, group);
            var shown = Ui<CanvasGroup>();
            var show = new BoolCanvasGroupSmoothAdapter { canvasGroup = shown };
            // Any positive target shows the group and 0 hides it, so alpha follows the same 0-to-1
            // path as the float adapters.
            Animates(show, x => show.OnValueChanged(x > 0), () => shown.alpha, shown);
            Slides(s => new FloatSmoothToSliderSmoothAdapter { slider = s }, (a, v) => a.OnValueChanged(new FloatSmoothValueData(v)));
        }

        [Fact]
        public void CoroutineAdaptersMoveOverTheDurationAndStopOnANewValueOrDestroy()
        {
            Slides(s => new FloatToSliderSmoothAdapter { slider = s }, (a, v) => a.OnValueChanged(v));
            // The cast loses nothing, since Animates only asks for 0 and 1, giving 0 and 100.
            Slides(s => new IntToSliderSmoothAdapter { slider = s }, (a, v) => a.OnValueChanged((int)v));
            Slides(s => Engine.Set(new FloatToSliderValueSmoothAdapter(), "_slider", s), (a, v) => a.OnValueChanged(v));
            Slides(s => Engine.Set(new IntToSliderValueSmoothAdapter(), "_slider", s), (a, v) => a.OnValueChanged((int)v));
            var image = Ui<Image>();
            var sprite = new Sprite();
            // durationWhenNull is 1 so the fade to a null sprite also runs over time; Animates
            // changes only the duration used when a sprite is given.
            var fade = new SpriteToImageSmoothAdapter { image = image, durationWhenNull = 1 };
            Animates(fade, x => fade.OnValueChanged(x > 0 ? sprite : null), () => image.color.a, image);
        }

        [Fact]
        public void UnsmoothValueSnapsAndStopsTheRunningAnimation()
        {
            var property = new ReactiveProperty<FloatSmoothValueData>(new FloatSmoothValueData(0));
            var slider = Ui<Slider>();
            Show<FloatSmoothHandlerView>(("_data", Link(property)), ("_adapter", new FloatSmoothToSliderSmoothAdapter { slider = slider }));
            // The slider heads from 0 toward 1 over the adapter's duration, and after one frame it
            // is partway there.
            property.Value = new FloatSmoothValueData(1);
            Frames(1);
            // The false flag makes the value snap to 0.2 at once, and the four frames after it
            // show the earlier animation no longer moves the slider.
            property.Value = new FloatSmoothValueData(0.2f, false);
            Assert.Equal(0.2f, slider.value);
            Frames(4);
            Assert.Equal(0.2f, slider.value);
            var text = Ui<TextMeshProUGUI>();
            var adapter = new IntSmoothToTextSmoothAdapter { text = text };
            adapter.OnValueChanged(new IntSmoothValueData(0));
            adapter.OnValueChanged(new IntSmoothValueData(100));
            Frames(1);
            // The same snap on text: "20" at once, and still "20" a second later.
            adapter.OnValueChanged(new IntSmoothValueData(20, false));
            Assert.Equal("20", text.text);
            Frames(4);
            Assert.Equal("20", text.text);
            var image = Ui<Image>();
            // With duration 1 and durationWhenNull 0, the fade-in runs for one frame before null
            // is set; alpha ends at 0 and stays there, so the fade-in was cut off.
            var fade = new SpriteToImageSmoothAdapter { image = image, duration = 1, durationWhenNull = 0 };
            fade.OnValueChanged(new Sprite());
            Frames(1);
            fade.OnValueChanged(null);
            Frames(4);
            Assert.Equal(0, image.color.a);
            (fade.duration, fade.durationWhenNull) = (0, 1);
            // Now a sprite snaps in and null fades out over 1 s; one frame into that fade a new
            // sprite with duration 0 brings alpha to 1 and keeps it there.
            fade.OnValueChanged(new Sprite());
            fade.OnValueChanged(null);
            Frames(1);
            fade.OnValueChanged(new Sprite());
            Frames(4);
            Assert.Equal(1, image.color.a);
        }

        [Fact]
        public void TimersTickEachSecondPauseResumeAndEnd()
        {
            var values = new List<int>();
            var left = new ReactiveProperty<int>();
            int starts = 0, ends = 0;
            var timer = new Timer(Ui<Image>()).OnProgress(left).OnProgress(values.Add).OnEnd(() => ends++);
            // With 0.25 s frames, four frames are one second.
            timer.Start(3);
            Frames(4);
            // Within the first second only the starting count of 3 is reported; at 1.25 s the
            // remaining value is 2.
            Assert.Equal(new[] { 3 }, values);
            Frames(1);
            Assert.Equal(2, left.Value);
            // Eight frames of pause, that is 2 s, add no reports.
            timer.Pause(true);
            Frames(8);
            Assert.Equal(new[] { 3, 2 }, values);
            // The 2 s pause keeps the second passed and moves the next check from 2.25 s to 4.25 s.
            timer.Pause(false);
            Frames(4);
            // Four frames after resuming, 2 is reported a second time before the count goes on.
            Assert.Equal(new[] { 3, 2, 2 }, values);
            Frames(6);
            // Six more frames bring 1 and 0, the bound property ends at 0 and the end callback
            // fires once.
            Assert.Equal(new[] { 3, 2, 2, 1, 0 }, values);
            Assert.Equal(0, left.Value);
            Assert.Equal(1, ends);

            values.Clear();
            // TimerAsync reports counts going up from 0, and starts counts its OnStart calls.
            var async = new TimerAsync(false).OnProgress(values.Add).OnStart(() => starts++).OnEnd(() => ends++);
            async.Start(3);
            // Five frames, 1.25 s, report 0 and 1 before the pause.
            Frames(5);
            async.Pause(true);
            Frames(8);
            Assert.Equal(new[] { 0, 1 }, values);
            // Resuming keeps the elapsed second and the total of 3.
            async.Pause(false);
            Frames(11);
            // As with the frame timer, the resumed count repeats 1 and then reaches 3.
            Assert.Equal(new[] { 0, 1, 1, 2, 3 }, values);
            Assert.Equal(1, starts);
            // ends still holds the first timer's end, so 2 means the async timer ended once.
            Assert.Equal(2, ends);
        }

        [Fact]
        public void TimerViewAndAdapterCountDownAndEndOnReplacement()
        {
            // The same countdown script runs against a timer view with reverse on, and against an
            // int view whose IntToTimerAdapter holds the same four fields.
            CountsDown((p, s, n, e) => Show<TimerHandlerView>(("_data", Link(p)), ("_adapter", s), ("_adapterN", n), ("_reverse", true), ("_onTimerEnd", e)));
            CountsDown((p, s, n, e) => Show<IntHandlerView>(("_data", Link(p)), ("_adapter",
                Engine.Set(Engine.Set(Engine.Set(Engine.Set(new IntToTimerAdapter(), "_adapter", s), "_adapterN", n), "_reverse", true), "_onTimerEnd", e))));
        }

        /// <summary>
        /// Sets 2 and traces the count, then sets 3 mid-run, which ends the running countdown at
        /// once and starts a new one. The float recorder gets remaining over total: 2 of 2 is 1, 1
        /// of 2 is 0.5, and the last value is 0.
        /// </summary>
        private static void CountsDown(Action<ReactiveProperty<int>, Recorder<int>, Recorder<float>, UnityEvent> show)
        {
            var property = new ReactiveProperty<int>();
            var seconds = new Recorder<int>();
            var share = new Recorder<float>();
            var ends = 0;
            var end = new UnityEvent();
            end.AddListener(() => ends++);
            show(property, seconds, share, end);
            property.Value = 2;
            Frames(5);
            Assert.Equal(new[] { 2, 1 }, seconds.Values);
            Assert.Equal(new[] { 1f, 0.5f }, share.Values);
            property.Value = 3;
            // The end event fires on replacement before any frame is stepped.
            Assert.Equal(1, ends);
            // One frame more lets the async loop see its end, which xunit waits for.
            Frames(16);
            Assert.Equal(new[] { 2, 1, 3, 2, 1, 0 }, seconds.Values);
            Assert.Equal(0f, share.Values.Last());
            Assert.Equal(2, ends);
        }

        private static void Text<T>(Func<TMP_Text, T> make, Action<T, int> set)
        {
            var text = Ui<TextMeshProUGUI>();
            var adapter = make(text);
            Animates(adapter, x => set(adapter, (int)(x * 100)), () => float.Parse(text.text) / 100, text);
        }

        private static void Slides<T>(Func<Slider, T> make, Action<T, float> set)
        {
            var slider = Ui<Slider>();
            // A max of 200 keeps the target of 100 in the slider's range.
            slider.maxValue = 200;
            var adapter = make(slider);
            Animates(adapter, x => set(adapter, x * 100), () => slider.value / 100, slider);
        }

        /// <summary>0 at once, 1 over 1 s, then 0 cut by 1 over 0.5 s, then 0 cut by destroying the target.</summary>
        private static void Animates(object adapter, Action<float> set, Func<float> read, Component target)
        {
            // The first animation lasts 1 s; two 0.25 s frames are halfway, so read gives 0.5, and
            // two more reach 1.
            Duration(adapter, 1);
            set(0);
            Assert.Equal(0, read());
            set(1);
            Frames(2);
            Assert.Equal(0.5f, read());
            Frames(2);
            Assert.Equal(1, read());
            set(0);
            // One frame into the fall to 0, a rise to 1 over 0.5 s takes over; four frames later
            // the value is 1, so the fall no longer pulls it down.
            Frames(1);
            Duration(adapter, 0.5f);
            set(1);
            Frames(4);
            Assert.Equal(1, read());
            set(0);
            Frames(1);
            // One frame into another fall the value is taken, then the target is destroyed, and
            // the value must not change over the next second.
            var stopped = read();
            Object.DestroyImmediate(target.gameObject);
            Frames(4);
            Assert.Equal(stopped, read());
        }

        private static void Duration(object adapter, float seconds)
        {
            // GetField with only a name finds public fields alone, so adapters without a public
            // duration get their _duration field set instead.
            Engine.Set(adapter, adapter.GetType().GetField("duration") == null ? "_duration" : "duration", seconds);
        }

        private static void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                // Every frame advances engine time by 0.25 s.
                Engine.Step(0.25f);
            }
        }
    }
}
