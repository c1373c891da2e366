using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TalneNo;

namespace TalneNo.Tests
{
    internal static class Mq
    {
        private static int s_count;

        /// <summary>
        /// Settings for a queue manager of the test's own, so tests that run side by side never
        /// share a queue: queue "Q", reply queue "REPLY", a time-out of 2 s.
        /// </summary>
        internal static PelvomexWmqConnectionInfo Info()
        {
            return new PelvomexWmqConnectionInfo("localhost", "QM" + Interlocked.Increment(ref s_count), "SVRCONN", 1414, "Q", "REPLY", 2000);
        }

        internal static PelvomexWmqConnectionInfo Info(PelvomexWmqConnectionInfo Same, string Queue)
        {
            return new PelvomexWmqConnectionInfo("localhost", Same.QueueManagerName, "SVRCONN", 1414, Queue, Same.ReplyToQueueName, Same.TimeOut);
        }

        /// <summary>
        /// Calls Body for 0 to Count - 1, spread over four threads of their own so that the calls
        /// overlap, and rethrows what any call throws.
        /// </summary>
        internal static void OnFourThreads(int Count, Action<int> Body)
        {
            Barrier start = new Barrier(4);
            Task.WaitAll(Enumerable.Range(0, 4).Select(t => Task.Factory.StartNew(() =>
            {
                start.SignalAndWait();
                for (int i = t; i < Count; i += 4) Body(i);
            }, TaskCreationOptions.LongRunning)).ToArray());
        }
    }
}
