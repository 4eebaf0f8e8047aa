/*
 * Tests the sorted channels: handlers run group by group in their order, buffered values are
 * replayed to subscribers that ask, views split handlers in the multi channels, and result
 * channels gather returns. Log makes a handler that waits its delay, then appends its name and the
 * value; with a delay of 0, Task.Delay gives a completed task, so the append happens before the
 * triggering call returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garnodor;
using Garnodor.Core;
using Garnodor.Core.Runtime;
using Xunit;

namespace Tests
{
    public class ChannelTests
    {
        static TaskDelegate<int> Log(List<string> log, string name, int delay = 0) => async value =>
        {
            await Task.Delay(delay);
            log.Add($"{name}{value}");
        };

        [Fact]
        public async Task InvokeAwaitsEachOrderGroupBeforeTheNext()
        {
            var log = new List<string>();
            var channel = new ActionSortedSingle<int>();
            channel.Register(true, Log(log, "late"), order: 2);
            channel.Register(true, Log(log, "slow", 50), order: 1);
            // fast, registered after slow in the same group, logs first, so a group's handlers
            // start together; late waits for slow, so each group is awaited before the next.
            channel.Register(true, Log(log, "fast"), order: 1);

            await channel.Invoke(7);
            Assert.Equal(new[] { "fast7", "slow7", "late7" }, log);

            log.Clear();
            // InvokeFirst reaches only the lowest order group and InvokeLast only the highest.
            await channel.InvokeFirst(1);
            await channel.InvokeLast(2);
            Assert.Equal(new[] { "fast1", "slow1", "late2" }, log);

            channel.ClearOrder(1);
            log.Clear();
            await channel.Invoke(3);
            Assert.Equal(new[] { "late3" }, log);
        }

        [Fact]
        public async Task BufferIsReplayedToLateBufferingSubscribersOnly()
        {
            var log = new List<string>();
            var channel = new ActionSortedSingle<int>();
            channel.Register(true, Log(log, "early"), canBuffer: true);
            await channel.Invoke(1);
            await channel.Invoke(5, canBuffer: true);
            channel.Register(true, Log(log, "plain"));
            // plain asked for no buffer and gets no replay; late gets 5, the only value sent with
            // canBuffer, but not 1.
            channel.Register(true, Log(log, "late"), canBuffer: true);
            Assert.Equal(new[] { "early1", "early5", "late5" }, log);

            // Clear drops the handlers and keeps the buffer; ClearBuffer drops it.
            channel.ClearAll();
            await channel.Invoke(6);
            // kept gets 5, since the buffer outlived ClearAll and 6 was not buffered.
            channel.Register(true, Log(log, "kept"), canBuffer: true);
            channel.ClearBuffer();
            channel.Register(true, Log(log, "none"), canBuffer: true);
            Assert.Equal(new[] { "early1", "early5", "late5", "kept5" }, log);

            Helper.IsBufferEventMode = true;
            // The mode is static and is reset right after; with it on, a buffering subscriber gets
            // 0 though the buffer was cleared.
            channel.Register(true, Log(log, "mode"), canBuffer: true);
            Helper.IsBufferEventMode = false;
            Assert.Equal("mode0", log.Last());
        }

        [Fact]
        public async Task DefaultValueIsBufferedOnEveryViewAndViewsAreApart()
        {
            var log = new List<string>();
            var multi = new ActionSortedMulti<int>(9);
            multi.Register(true, Log(log, "client"), canBuffer: true);
            multi.Register(true, Log(log, "shop"), "Shop", canBuffer: true);
            // The default 9 is replayed to each view's subscriber on registering; the Shop invoke
            // then reaches only shop.
            await multi.Invoke(2, "Shop");
            Assert.Equal(new[] { "client9", "shop9", "shop2" }, log);

            multi.ClearAll();
            await multi.Invoke(3);
            await multi.Invoke(3, "Shop");
            Assert.Equal(3, log.Count);

            var single = new ActionSortedSingle<int>(4);
            // The single channel reaches a handler registered under Shop from an invoke without a
            // view.
            single.Register(true, Log(log, "single"), "Shop", canBuffer: true);
            await single.Invoke(1);
            Assert.Equal(new[] { "single4", "single1" }, log.Skip(3));
        }

        [Fact]
        public async Task OperatorsRegisterAndUnregisterOnTheClientView()
        {
            var log = new List<string>();
            ActionSortedSingle<int> channel = null;
            TaskDelegate<int> call = Log(log, "a");
            // += on a null channel is expected to create one and register the handler.
            channel += call;
            await channel.Invoke(1);
            channel -= call;
            await channel.Invoke(2);
            Assert.Equal(new[] { "a1" }, log);
        }

        [Fact]
        public async Task ResultChannelsReturnResultsLowestOrderFirst()
        {
            var single = new ActionResultSingle<string, int>();
            single.GetActionResult("Client").Register(true, value => Task.FromResult($"b{value}"), 2);
            single.GetActionResult("Other").Register(true, value => Task.FromResult($"a{value}"), 1);
            // a1 comes first though registered later, because order 1 is lower; the single channel
            // gathers under both names.
            Assert.Equal(new[] { "a1", "b1" }, await single.GetActionResult("Client").Invoke(1));

            var multi = new ActionResultMulti<string, int>();
            multi.GetActionResult("Client").Register(true, value => Task.FromResult($"c{value}"));
            multi.GetActionResult("Shop").Register(true, value => Task.FromResult($"s{value}"));
            Assert.Equal(new[] { "s2" }, await multi.GetActionResult("Shop").Invoke(2));

            multi.ClearAll();
            // ClearAll leaves no handler, so Invoke gives an empty result.
            Assert.Empty(await multi.GetActionResult("Client").Invoke(3));
        }
    }
}
