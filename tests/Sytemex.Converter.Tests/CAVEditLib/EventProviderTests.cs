/*
 * Checks how ICAVConverterEvents_EventProvider links .NET handlers to a COM connection point,
 * using fakes of IConnectionPointContainer and IConnectionPoint that record what the provider asks
 * for. The container returns one ConnectionPoint and remembers the interface GUID it was asked
 * for. The point gives each Advise a cookie, keeps the sink under that cookie and logs every
 * Unadvise. The tests then call the recorded sinks directly, as the engine would, and check which
 * handler lists received the info objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using CAVEditLib;
using Xunit;

namespace Sytemex.Converter.Tests
{
    public class EventProviderTests
    {
        [Fact]
        public void SubscriptionAdvisesOneSinkPerHandlerAndAnEngineCallReachesOnlyItsOwnHandler()
        {
            var point = new ConnectionPoint();
            var container = new ConnectionPointContainer(point);
            var provider = new ICAVConverterEvents_EventProvider(container);
            var progress = new List<CProgressInfo>();
            var terminated = new List<CTerminateInfo>();
            var progressInfo = new ProgressInfo();
            var terminateInfo = new TerminateInfo();

            provider.add_OnProgressInfo(info => progress.Add(info));
            provider.add_OnTerminateInfo(info => terminated.Add(info));

            // The fake returns its one point whatever GUID it gets, so only this assertion shows
            // that the provider looks the point up by the GUID of ICAVConverterEvents.
            Assert.Equal(typeof(ICAVConverterEvents).GUID, container.AskedFor);
            // Handlers for two different events give two separate sinks, not one shared sink.
            Assert.Equal(2, point.Sinks.Count);
            // The engine calls every event on every advised sink; each sink forwards only its own.
            foreach (ICAVConverterEvents sink in point.Sinks.Values)
            {
                sink.OnProgressInfo(progressInfo);
                sink.OnTerminateInfo(terminateInfo);
            }
            // Assert.Single returns the only element. This fails if a sink advised for the
            // terminate handler also forwarded progress, which would leave two entries, and
            // Assert.Same fails if the object passed on is not the one the engine gave.
            Assert.Same(progressInfo, Assert.Single(progress));
            Assert.Same(terminateInfo, Assert.Single(terminated));
        }

        [Fact]
        public void RemovingOneOfTwoHandlersUnadvisesOnlyItsCookieAndTheOtherStillReceives()
        {
            var point = new ConnectionPoint();
            var provider = new ICAVConverterEvents_EventProvider(new ConnectionPointContainer(point));
            var first = new List<CProgressInfo>();
            var second = new List<CProgressInfo>();
            ICAVConverterEvents_OnProgressInfoEventHandler firstHandler = info => first.Add(info);
            provider.add_OnProgressInfo(firstHandler);
            provider.add_OnProgressInfo(info => second.Add(info));
            // The fake hands out cookies 7 and then 8, so the first handler's sink holds cookie 7.
            int firstCookie = point.Cookies[0];

            provider.remove_OnProgressInfo(firstHandler);

            // Exactly one Unadvise must happen, and with the first handler's cookie. The provider
            // is given only the delegate, so it has to find that cookie from the handler.
            Assert.Equal(new[] { firstCookie }, point.Unadvised);
            // After the removal only the second sink, cookie 8, is left. The cast holds because
            // the provider's sinks implement ICAVConverterEvents, as the first test also relies
            // on.
            var remaining = (ICAVConverterEvents)Assert.Single(point.Sinks.Values);
            var progressInfo = new ProgressInfo();
            remaining.OnProgressInfo(progressInfo);
            Assert.Empty(first);
            Assert.Same(progressInfo, Assert.Single(second));
        }

        /// <summary>
        /// Acts as the converter's COM object: FindConnectionPoint stores the requested interface
        /// GUID in AskedFor and always returns the point given to the constructor.
        /// </summary>
        private sealed class ConnectionPointContainer : IConnectionPointContainer
        {
            private readonly ConnectionPoint _point;

            internal Guid AskedFor;

            internal ConnectionPointContainer(ConnectionPoint point)
            {
                _point = point;
            }

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                AskedFor = riid;
                ppCP = _point;
            }

            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
        }

        private sealed class ConnectionPoint : IConnectionPoint
        {
            /// <summary>
            /// Cookies start at 7 and rise by one for each Advise. A default int of 0 passed to
            /// Unadvise therefore matches no sink.
            /// </summary>
            private int _nextCookie = 7;

            /// <summary>
            /// Sinks holds the sinks still connected, by cookie. Cookies lists every cookie handed
            /// out, in order. Unadvised lists every cookie released, even one that was already
            /// gone, since Dictionary.Remove does not throw on a missing key.
            /// </summary>
            internal readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            internal readonly List<int> Cookies = new List<int>();
            internal readonly List<int> Unadvised = new List<int>();

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                pdwCookie = _nextCookie++;
                Sinks.Add(pdwCookie, pUnkSink);
                Cookies.Add(pdwCookie);
            }

            public void Unadvise(int dwCookie)
            {
                Unadvised.Add(dwCookie);
                Sinks.Remove(dwCookie);
            }

            public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();
            public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();
        }

        /// <summary>
        /// The tests compare these objects only by reference, so the values they return do not
        /// matter.
        /// </summary>
        private sealed class ProgressInfo : CProgressInfo
        {
            public int TaskIndex => 0;
            public long CurrentDuration => 1000000;
        }

        private sealed class TerminateInfo : CTerminateInfo
        {
            public int TaskIndex => 0;
            public bool Errored => false;
            public string ErrorMessage => null;
        }
    }
}
