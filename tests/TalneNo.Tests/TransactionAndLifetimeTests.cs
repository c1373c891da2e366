/*
 * Checks when transacted writers and readers commit or roll back, and how a TransactionScope takes
 * over that decision. It also checks how delivery settings and time-to-live travel with a message,
 * what happens after close or dispose, and the reason-code name lookup. Each test builds one
 * settings object with Mq.Info, so every writer and reader in that test points at the same queue.
 * A reader made without the transacted flag acts as an outside observer: what it can or cannot
 * receive shows what was committed. Some tests change that settings object after construction and
 * expect the next send or the next reader to fail.
 */
using System;
using System.IO;
using System.Threading;
using System.Transactions;
using IBM.XMS;
using TalneNo.Exceptions;
using TalneNo.Utils;
using Xunit;

namespace TalneNo.Tests
{
    public class TransactionAndLifetimeTests
    {
        [Fact]
        public void TransactedSendsAndReceivesAreCommittedAsTheyHappen()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqReader other = new PelvomexWmqReader(info);
            // Both are transacted. If a send or receive were not committed as it happened,
            // disposing them would either put "first" back or drop "second", and the checks after
            // the block would see it.
            using (PelvomexWmqWriter writer = new PelvomexWmqWriter(info, true))
            using (PelvomexWmqReader reader = new PelvomexWmqReader(info, true))
            {
                writer.SendTextMessage("first");
                writer.SendTextMessage("second");
                Assert.Equal("first", reader.ReceiveTextMessageWithNoWait());
            }
            // Only "second" is left, and the following null shows that nothing was put back:
            // "first" was taken for good by the transacted reader.
            Assert.Equal("second", other.ReceiveTextMessageWithNoWait());
            Assert.Null(other.ReceiveTextMessageWithNoWait());
        }

        [Fact]
        public void TheGroupOfATransactedWriterAppearsWhenItsLastPartIsSent()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info, true);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info, true);
            string group = MessageUtil.GenerateMsgGroupId();
            writer.SendGroupedByteMessage(new byte[] { 1 }, group, 1, false);
            // With -1 an empty queue yields null at once. Part 1 belongs to a group that is still
            // open, so it is not visible yet.
            Assert.Null(reader.ReceiveMessage(-1, null));
            writer.SendGroupedByteMessage(new byte[] { 2 }, group, 2, true);
            // The size overload splits the three bytes into parts of at most 2, [1,2] and [3], as
            // a group of their own. Each group is then reassembled in turn.
            writer.SendGroupedByteMessage(new byte[] { 1, 2, 3 }, 2);
            Assert.Equal(new byte[] { 1, 2 }, reader.ReceiveGroupedByteMessage(-1));
            Assert.Equal(new byte[] { 1, 2, 3 }, reader.ReceiveGroupedByteMessage(-1));
        }

        [Fact]
        public void AFailedGroupedReceiveRollsBack()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader other = new PelvomexWmqReader(info);
            string group = MessageUtil.GenerateMsgGroupId();
            writer.SendGroupedByteMessage(new byte[] { 1 }, group, 1, false);
            writer.SendGroupedByteMessage(new byte[] { 3 }, group, 3, true);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");

            // Part 2 is missing: no part of the group is handed on, and all go back on the queue.
            using (PelvomexWmqReader reader = new PelvomexWmqReader(info, true))
            {
                // With part 2 missing, no data is handed on. The -1 form returns an empty array,
                // the path form writes an empty file, and a 50 ms wait throws
                // PelvomexTimeoutException.
                Assert.Empty(reader.ReceiveGroupedByteMessage(-1));
                reader.ReceiveGroupedByteMessage(path, -1);
                Assert.Empty(File.ReadAllBytes(path));
                Assert.Throws<PelvomexTimeoutException>(() => reader.ReceiveGroupedByteMessage(50));
                // After these failed grouped receives, the test expects even a plain receive on
                // this reader to throw.
                Assert.ThrowsAny<Exception>(() => reader.ReceiveTextMessageWithNoWait());
            }
            File.Delete(path);
            // The rollback leaves both parts on the queue. Selecting by JMSXGroupSeq proves that
            // each one is back, whatever order they lie in.
            Assert.NotNull(other.ReceiveMessage(-1, "JMSXGroupSeq = 1"));
            Assert.NotNull(other.ReceiveMessage(-1, "JMSXGroupSeq = 3"));
        }

        [Fact]
        public void AFailedSendRollsBackTheGroup()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info, true);
            string group = MessageUtil.GenerateMsgGroupId();
            writer.SendGroupedByteMessage(new byte[] { 1 }, group, 1, false);
            // The writer was built from this same settings object, and the test expects the
            // emptied reply-queue name to make the next send fail inside XMS.
            info.ReplyToQueueName = "";
            // Assert.Throws matches the exact type, so failures must surface as a plain Exception
            // with the XMSException as its inner exception.
            Exception failed = Assert.Throws<Exception>(() => writer.SendGroupedByteMessage(new byte[] { 2 }, group, 2, true));
            Assert.IsType<XMSException>(failed.InnerException);
            // Part 1 went out inside the open group. Seeing nothing here shows that the failed
            // send rolled it back rather than committing it.
            Assert.Null(reader.ReceiveMessage(-1, null));
        }

        [Fact]
        public void ATransactionScopeDecidesForSendsAndReceives()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info, true);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info, true);
            // Leaving a scope without Complete rolls back the send even though the writer is
            // transacted. Otherwise the first receive below would return "dropped" instead of
            // "kept".
            using (new TransactionScope())
            {
                writer.SendTextMessage("dropped");
            }
            using (TransactionScope scope = new TransactionScope())
            {
                writer.SendTextMessage("kept");
                // The send is still pending in the open scope, so the reader, working in the same
                // scope, cannot see it yet.
                Assert.Null(reader.ReceiveTextMessageWithNoWait());
                scope.Complete();
            }
            using (new TransactionScope())
            {
                // This receive is undone when the scope ends without Complete, so "kept" is back
                // for the next scope.
                Assert.Equal("kept", reader.ReceiveTextMessageWithNoWait());
            }
            using (TransactionScope scope = new TransactionScope())
            {
                Assert.Equal("kept", reader.ReceiveTextMessageWithNoWait());
                scope.Complete();
            }
            // Only the receive in the completed scope removed "kept", and the queue is now empty.
            Assert.Null(reader.ReceiveTextMessageWithNoWait());

            // A group received in a scope left without Complete goes back on the queue as well.
            writer.SendGroupedByteMessage(new byte[] { 1, 2 }, 1);
            using (new TransactionScope())
            {
                Assert.Equal(new byte[] { 1, 2 }, reader.ReceiveGroupedByteMessage(-1));
            }
            // The whole two-byte group is on the queue again and comes back as one array.
            Assert.Equal(new byte[] { 1, 2 }, reader.ReceiveGroupedByteMessage(-1));
        }

        [Fact]
        public void AMessageKeepsItsSettingsAndExpiresAfterItsTimeToLive()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            writer.SendTextMessage("default");
            IMessage received = reader.ReceiveMessage(-1, null);
            // A writer left at its defaults sends non-persistent messages of priority 4.
            Assert.Equal(DeliveryMode.NonPersistent, received.JMSDeliveryMode);
            Assert.Equal(4, received.JMSPriority);

            writer.DeliveryMode = DeliveryMode.Persistent;
            writer.Priority = 7;
            // The lifetime is in milliseconds and applies to the sends that follow; setting it
            // back to 0 makes "stays" not expire.
            writer.SetTimeToLive(50);
            writer.SendTextMessage("expires");
            writer.TimeToLive = 0;
            writer.SendTextMessage("stays");
            // 150 ms is three times the 50 ms lifetime, so "expires" is gone and "stays" is the
            // first message found.
            Thread.Sleep(150);
            received = reader.ReceiveMessage(-1, null);
            Assert.Equal("stays", ((ITextMessage)received).Text);
            Assert.Equal(DeliveryMode.Persistent, received.JMSDeliveryMode);
            Assert.Equal(7, received.JMSPriority);
        }

        [Fact]
        public void AfterCloseConnectionOrDisposeNothingIsSentOrReceived()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            PelvomexWmqReader reader = new PelvomexWmqReader(info);
            // A message built on the writer's own XMS session can be passed in and sent as it is.
            writer.SendTextMessage(writer.GetXmsSession().CreateTextMessage("via session"));
            Assert.Equal("via session", reader.ReceiveTextMessageWithNoWait());

            // After CloseConnection the writer object remains, but any later send is expected to
            // throw.
            writer.CloseConnection();
            Assert.ThrowsAny<Exception>(() => writer.SendTextMessage("late"));
            // A second Dispose must not throw, while a receive after dispose must.
            reader.Dispose();
            reader.Dispose();
            Assert.ThrowsAny<Exception>(() => reader.ReceiveTextMessageWithNoWait());
            // Dispose after CloseConnection is expected not to throw.
            writer.Dispose();

            // With no destination queue, the reader is expected to fail already in its
            // constructor, with the XMSException wrapped in a plain Exception.
            info.DestinationQueue = null;
            Exception failed = Assert.Throws<Exception>(() => new PelvomexWmqReader(info));
            Assert.IsType<XMSException>(failed.InnerException);
        }

        [Fact]
        public void ReasonCodesHaveTheirSymbolicNames()
        {
            // The known codes here map to their names, while a code with no entry (2015) or a
            // negative one gives null rather than some other text.
            Assert.Equal("NONE", MQRCHelper.MQReasonCodeMsg(0));
            Assert.Equal("BACKED_OUT", MQRCHelper.MQReasonCodeMsg(2003));
            Assert.Equal("NOT_CONNECTED", MQRCHelper.MQReasonCodeMsg(6124));
            Assert.Null(MQRCHelper.MQReasonCodeMsg(2015));
            Assert.Null(MQRCHelper.MQReasonCodeMsg(-1));
        }
    }
}
