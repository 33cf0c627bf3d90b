/*
 * Exercises the shared library with no game session: an event module's watch, notify and remove
 * cycle, and the network encoder's round trip of requests and responses.
 */
using System.Collections.Generic;
using Rycommon.Event;
using Rycommon.Net;
using Xunit;

namespace Mc.Tests
{
    public class RycommonTests
    {
        /// <summary>
        /// The subclass declares nothing; all behaviour under test comes from RyAbsEventModule.
        /// </summary>
        private sealed class TestEventModule : RyAbsEventModule
        {
        }

        [Fact]
        public void WatchedEventIsDeliveredWithItsDataUntilRemoved()
        {
            var module = new TestEventModule();
            module.Init();
            var received = new List<object>();
            // The watcher records the event's data as a string and, when the sender passed a
            // callback, answers through it.
            RyEventDelegate watcher = eventData =>
            {
                received.Add(eventData.GetEventData<string>());
                if (eventData.RyEventCallback != null)
                {
                    eventData.RyEventCallback("收到");
                }
            };
            object callbackResult = null;

            module.AddEvent(RyEventCode.View_CreateFloatTip, watcher, "test");
            // Only this notify reaches the watcher: the next one uses another code and the one
            // after comes after removal, so received ends with a single item.
            module.HandleEvent(RyEventCode.View_CreateFloatTip, result => callbackResult = result, this, "提示");
            module.HandleEvent(RyEventCode.View_Close, null, this, "其他事件");
            module.RemoveEvent(RyEventCode.View_CreateFloatTip, watcher);
            module.HandleEvent(RyEventCode.View_CreateFloatTip, null, this, "移除之后");

            Assert.Equal(new object[] { "提示" }, received);
            Assert.Equal("收到", callbackResult);
        }

        [Fact]
        public void EncoderRoundTripsRequestsAndResponses()
        {
            var encoder = RyNetModelEncoder.Instance;

            var req = encoder.GetReq(encoder.Encode(new HttpReq(6, 601, new byte[] { 1, 2, 3 }, 4)));
            Assert.Equal((ushort)6, req.ModuleCode);
            Assert.Equal((ushort)601, req.LogicCode);
            Assert.Equal(4, req.Area);
            Assert.Equal(new byte[] { 1, 2, 3 }, req.MessageBytes);
            // A null body encodes and decodes back to null rather than to an empty array, while
            // the empty array below stays empty.
            Assert.Null(encoder.GetReq(encoder.Encode(new HttpReq(1, 2, null))).MessageBytes);

            var resp = encoder.GetResp(encoder.EncodeResp(new HttpResp(1, 601, new byte[0])));
            Assert.Equal((ushort)1, resp.ErrorCode);
            Assert.Equal((ushort)601, resp.LogicCode);
            Assert.Empty(resp.MessageBytes);
            Assert.Null(encoder.GetResp(encoder.EncodeResp(new HttpResp(0, 2, null))).MessageBytes);
        }
    }
}
