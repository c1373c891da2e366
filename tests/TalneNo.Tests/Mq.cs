using System.Threading;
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
    }
}
