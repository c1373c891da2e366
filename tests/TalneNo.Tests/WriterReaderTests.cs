/*
 * Runs the writer and reader end to end against a queue manager. It covers how connection settings
 * reach the XMS connection and every text, byte and grouped-byte send and receive form. It also
 * covers header metadata, the gateway properties, the correlation ID and reply queue, selectors,
 * and the behaviour on an empty queue. Each test takes fresh settings from Mq.Info and builds a
 * writer and reader on them, so what the writer sends is what the reader in that test gets.
 * Receive waits are in milliseconds; -1 gives a receive that returns null or an empty result at
 * once when nothing is there.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IBM.XMS;
using TalneNo.Exceptions;
using TalneNo.Metadata;
using TalneNo.Utils;
using Xunit;

namespace TalneNo.Tests
{
    public class WriterReaderTests
    {
        /// <summary>
        /// Derives from the writer only to expose its conn field, so tests can read each property
        /// back from the XMS connection.
        /// </summary>
        private class ConnectionOf : PelvomexWmqWriter
        {
            public ConnectionOf(IPelvomexWmqConnectionInfo Info) : base(Info) { }
            /// <summary>
            /// The argument order is host, port, queue manager, queue and channel, the same as the
            /// reader's five-argument constructor.
            /// </summary>
            public ConnectionOf(string Host, int Port, string QueueManager, string Queue, string Channel)
                : base(Host, Port, QueueManager, Queue, Channel) { }
            public IConnection Connection { get { return conn; } }
        }

        [Fact]
        public void EverySettingReachesTheConnectionAndToStringHidesThePassword()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            info.UserId = "user";
            info.Password = "secret";
            info.SslCipherSpec = "spec";
            info.SslKeyRepository = "repo";
            info.SslCipherSuite = "suite";
            info.SslPeerName = "peer";
            // The connection mode is set explicitly, so the check below compares against a value
            // the test chose.
            info.ConnectionMode = XMSC.WMQ_CM_CLIENT;
            using ConnectionOf writer = new ConnectionOf(info);
            IConnection conn = writer.Connection;
            Assert.Equal("localhost", conn.GetStringProperty(XMSC.WMQ_HOST_NAME));
            Assert.Equal(1414, conn.GetIntProperty(XMSC.WMQ_PORT));
            Assert.Equal("SVRCONN", conn.GetStringProperty(XMSC.WMQ_CHANNEL));
            Assert.Equal(info.QueueManagerName, conn.GetStringProperty(XMSC.WMQ_QUEUE_MANAGER));
            Assert.Equal(XMSC.WMQ_CM_CLIENT, conn.GetIntProperty(XMSC.WMQ_CONNECTION_MODE));
            Assert.Equal("spec", conn.GetStringProperty(XMSC.WMQ_SSL_CIPHER_SPEC));
            Assert.Equal("repo", conn.GetStringProperty(XMSC.WMQ_SSL_KEY_REPOSITORY));
            Assert.Equal("suite", conn.GetStringProperty(XMSC.WMQ_SSL_CIPHER_SUITE));
            Assert.Equal("peer", conn.GetStringProperty(XMSC.WMQ_SSL_PEER_NAME));
            Assert.Equal("user", conn.GetStringProperty(XMSC.USERID));
            // The password does reach the connection; only the ToString text must leave it out.
            Assert.Equal("secret", conn.GetStringProperty(XMSC.PASSWORD));

            // ToString names the connection mode by its XMSC constant followed by a comma, and the
            // password value must not appear anywhere in it.
            Assert.Contains("ConnectionMode=XMSC.WMQ_CM_CLIENT,", info.ToString());
            Assert.DoesNotContain("secret", info.ToString());
        }

        [Fact]
        public void HostPortConstructorPutsEachArgumentInItsPlace()
        {
            using ConnectionOf writer = new ConnectionOf("host1", 1415, "QMARGS", "ARGQ", "CHAN");
            using PelvomexWmqReader reader = new PelvomexWmqReader("host1", 1415, "QMARGS", "ARGQ", "CHAN");
            // A distinct value for each argument shows that none is swapped, and the send and
            // receive on ARGQ show that the queue argument is used as well.
            Assert.Equal("host1", writer.Connection.GetStringProperty(XMSC.WMQ_HOST_NAME));
            Assert.Equal(1415, writer.Connection.GetIntProperty(XMSC.WMQ_PORT));
            Assert.Equal("CHAN", writer.Connection.GetStringProperty(XMSC.WMQ_CHANNEL));
            Assert.Equal("QMARGS", writer.Connection.GetStringProperty(XMSC.WMQ_QUEUE_MANAGER));
            writer.SendTextMessage("to ARGQ");
            Assert.Equal("to ARGQ", reader.ReceiveTextMessageWithNoWait());
        }

        [Fact]
        public void TraceWritesLogLinesOnlyWhileEnabled()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // With tracing off, splitting 10 bytes into parts of 4 writes nothing to the
                // console.
                writer.SendGroupedByteMessage(new byte[10], 4);
                Assert.Equal("", output.ToString());
                // Tracing is enabled on the settings object after the writer was built, and the
                // very next send already logs.
                info.enableTrace();
                writer.SendGroupedByteMessage(new byte[10], 4);
                // 10 bytes in parts of 4 give 4 + 4 + 2, which the log reports as 3 messages.
                Assert.Contains("Number of messages to send: 3", output.ToString());
            }
            finally
            {
                // The console writer is restored even when an assert fails, so later output is not
                // captured into this test's StringWriter.
                Console.SetOut(console);
            }
        }

        [Fact]
        public void TextComesBackInEveryReceiveForm()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);

            // The ID that SendTextMessage returns is the JMSMessageID the received message
            // carries.
            string id = writer.SendTextMessage("one");
            Assert.Equal(id, reader.ReceiveMessage(-1, null).JMSMessageID);

            writer.SendTextMessage("a", "C1");
            // The quote in "O'C2" stays part of the ID. Receiving "b" by that ID ahead of the
            // earlier "a" shows that the correlation filter matches it exactly.
            writer.SendTextMessage("b", "O'C2");
            writer.SendTextMessage(writer.GetXmsSession().CreateTextMessage("c"));
            Assert.Equal("b", reader.ReceiveTextMessageWithNoWait("O'C2"));
            Assert.Equal("a", reader.ReceiveTextMessage(100, "C1"));
            Assert.Equal("c", reader.ReceiveTextMessage());
            writer.SendTextMessage("d");
            writer.SendTextMessage("e");
            writer.SendTextMessage("f");
            // The untyped Receive forms still give back the sent text.
            Assert.Equal("d", reader.ReceiveWithNoWait());
            Assert.Equal("e", reader.Receive(100));
            Assert.Equal("f", reader.Receive());
            writer.SendTextMessage("g", "C3");
            Assert.Equal("g", reader.ReceiveTextMessage("C3"));
        }

        [Fact]
        public async Task BlockingReceiveWaitsForALaterSend()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            Task<string> received = Task.Run(() => reader.ReceiveTextMessage());
            // After 100 ms with no message, the argumentless receive is still waiting; the send
            // then releases it with that text.
            Thread.Sleep(100);
            Assert.False(received.IsCompleted);
            writer.SendTextMessage("late");
            Assert.Equal("late", await received);
        }

        [Fact]
        public void BytesComeBackWholeInEveryReceiveForm()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            // (byte)i over 0..299 runs 0..255 and then wraps to 0..43, so every byte value appears
            // in the body.
            byte[] body = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();

            writer.SendByteMessage(body);
            writer.SendByteMessage(new byte[] { 1 }, "C1");
            IBytesMessage built = writer.GetXmsSession().CreateBytesMessage();
            built.WriteBytes(new byte[] { 2, 3 });
            // The returned ID is used in a JMSMessageID selector to fetch this exact message.
            string id = writer.SendByteMessage(built);

            // The correlated receive takes "C1" out of order, ahead of the 300-byte body that was
            // sent first.
            Assert.Equal(new byte[] { 1 }, reader.ReceiveByteMessageWithNoWait("C1"));
            Assert.Equal(body, reader.ReceiveByteMessageWithNoWait());
            Assert.Equal(id, reader.ReceiveMessage(100, "JMSMessageID = '" + id + "'").JMSMessageID);
            writer.SendByteMessage(body);
            writer.SendByteMessage(new byte[] { 4 }, "C2");
            writer.SendByteMessage(new byte[] { 5 });
            Assert.Equal(new byte[] { 4 }, reader.ReceiveByteMessage("C2"));
            Assert.Equal(body, reader.ReceiveByteMessage(100));
            Assert.Equal(new byte[] { 5 }, reader.ReceiveByteMessage());
            writer.SendByteMessage(new byte[] { 6 }, "C3");
            Assert.Equal(new byte[] { 6 }, reader.ReceiveByteMessage(100, "C3"));
        }

        [Fact]
        public void MetadataTravelsWithTextBytesAndGroups()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            PelvomexHeaderMetadata metadata = new PelvomexHeaderMetadata("sender", "Order", "2.1");
            metadata.MsgExchangePattern = PelvomexMessageExchangePatterns.FIRE_AND_FORGET;
            metadata.AddApplicationMetadata("Shop", "North");

            writer.SendTextMessage("text", metadata);
            writer.SendByteMessage(new byte[] { 1 }, metadata);
            writer.SendGroupedByteMessage(new byte[] { 1, 2 }, 1, metadata);
            // The two null selectors fetch the text and byte messages in send order. The two-byte
            // group in parts of 1 makes two messages, fetched by sequence number, and every one of
            // the four must carry the full metadata.
            foreach (string selector in new[] { null, null, "JMSXGroupSeq = 1", "JMSXGroupSeq = 2" })
            {
                IMessage received = reader.ReceiveMessage(100, selector);
                Assert.Equal("sender", received.GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_SENDER_ID_TAG));
                Assert.Equal("Order", received.GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MSG_TYPE_TAG));
                Assert.Equal("2.1", received.GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MSG_TYPE_VERSION));
                // The test set none of these values: the pattern arrives as the text
                // "FireAndForget", the header version as "1.0.0", and the send time as a date and
                // time with milliseconds.
                Assert.Equal("FireAndForget", received.GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MESSAGE_EXCHANGE_PATTERN_TAG));
                Assert.Equal("1.0.0", received.GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_HEADER_VERSION_TAG));
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$", received.GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_SEND_TIME_TAG));
                Assert.Equal("North", received.GetStringProperty("Shop"));
            }
        }

        [Fact]
        public void AByteArraySplitIntoAGroupComesBackInOrder()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            // 2500 bytes in parts of 1000 give 1000, 1000 and 500.
            byte[] body = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
            writer.SendGroupedByteMessage(body, 1000);
            foreach (int length in new[] { 1000, 1000, 500 })
            {
                Assert.Equal(length, ((IBytesMessage)reader.ReceiveMessage(-1, null)).BodyLength);
            }

            writer.SendGroupedByteMessage(body, 1000);
            // Sent again, the same body is reassembled into one array equal to the source, with
            // nothing left behind.
            Assert.Equal(body, reader.ReceiveGroupedByteMessage(100));
            Assert.Null(reader.ReceiveMessage(-1, null));
        }

        [Fact]
        public void AFileSentAsAGroupIsWrittenToAnEqualFile()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            string sent = Path.GetTempFileName();
            string received = sent + ".received";
            try
            {
                byte[] body = Enumerable.Range(0, 2500).Select(i => (byte)(i % 251)).ToArray();
                File.WriteAllBytes(sent, body);
                // The file's 2500 bytes go out in parts of 1000 under correlation ID "FILE1".
                writer.SendGroupedByteMessage(sent, 1000, "FILE1", null);
                // The reader selects the group by that correlation ID and writes the reassembled
                // bytes to the given path.
                reader.ReceiveGroupedByteMessage(received, 100, "FILE1");
                Assert.Equal(body, File.ReadAllBytes(received));
            }
            finally
            {
                File.Delete(sent);
                File.Delete(received);
            }
        }

        [Fact]
        public void PartsTheCallerSendsAreReassembledByGroupAndCorrelationId()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            string group = MessageUtil.GenerateMsgGroupId();
            string other = MessageUtil.GenerateMsgGroupId();
            // A group ID is "ID:" followed by 48 lowercase hex digits, and two calls give
            // different IDs.
            Assert.Matches("^ID:[0-9a-f]{48}$", group);
            Assert.NotEqual(group, other);

            writer.SendGroupedByteMessage(new byte[] { 9 }, "OTHER", other, 1, true, null);
            // Part 3, marked as last, is sent before parts 1 and 2. Reassembly must still order
            // them by sequence number into 1, 2, 3.
            writer.SendGroupedByteMessage(new byte[] { 3 }, "MINE", group, 3, true, null);
            writer.SendGroupedByteMessage(new byte[] { 1 }, "MINE", group, 1, false, null);
            writer.SendGroupedByteMessage(new byte[] { 2 }, "MINE", group, 2, false, null);
            // Selecting "MINE" skips the one-part OTHER group that was sent first; OTHER is then
            // taken without a selector.
            Assert.Equal(new byte[] { 1, 2, 3 }, reader.ReceiveGroupedByteMessage(100, "MINE"));
            Assert.Equal(new byte[] { 9 }, reader.ReceiveGroupedByteMessage(100));
        }

        [Fact]
        public void VcomGatewayPropertiesAreSetOnlyWhenGiven()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            // An empty sender tag and a null delimiter both leave their property unset, as the
            // bare message shows, while the partner name is set in both cases.
            writer.SendTextMessageToVcomGateway("full", "Partner", "Tag", ";");
            writer.SendTextMessageToVcomGateway("bare", "Partner", "", null);

            IMessage full = reader.ReceiveMessage(100, null);
            Assert.Equal("Partner", full.GetStringProperty("VCOM_Partner_Name"));
            Assert.Equal("Tag", full.GetStringProperty("VCOM_Sendertag"));
            Assert.Equal(";", full.GetStringProperty("VCOM_Delimiter"));
            IMessage bare = reader.ReceiveMessage(100, null);
            Assert.Equal("bare", ((ITextMessage)bare).Text);
            Assert.Equal("Partner", bare.GetStringProperty("VCOM_Partner_Name"));
            Assert.Null(bare.GetStringProperty("VCOM_Sendertag"));
            Assert.Null(bare.GetStringProperty("VCOM_Delimiter"));

            // Gateway sends share the writer's producer with the other sends of other threads.
            Mq.OnFourThreads(1000, i =>
            {
                // Three in four calls are gateway sends and the rest plain sends, all overlapping
                // on the one writer.
                if (i % 4 != 0) writer.SendTextMessageToVcomGateway("gateway", "Partner", null, null);
                else writer.SendTextMessage("plain");
            });
            // ReceiveMessage with -1 returns null once the queue is empty, so 1000 non-null
            // results mean every send arrived.
            Assert.Equal(1000, Enumerable.Range(0, 1000).Count(i => reader.ReceiveMessage(-1, null) != null));
        }

        [Fact]
        public void CorrelationIdAndReplyQueueAreOnEveryLaterSend()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            using PelvomexWmqReader replies = new PelvomexWmqReader(Mq.Info(info, "REPLY"));
            // Once CorrelationID is set on the writer, it is what later sends carry, even the one
            // given "OWN".
            writer.CorrelationID = "FIXED";
            writer.SendTextMessage("a", "OWN");
            writer.SendByteMessage(new byte[] { 1 });

            foreach (IMessage received in new[] { reader.ReceiveMessage(100, null), reader.ReceiveMessage(100, null) })
            {
                Assert.Equal("FIXED", received.JMSCorrelationID);
                ISession session = writer.GetXmsSession();
                // A reply sent to JMSReplyTo lands on REPLY, which shows that each send named that
                // queue as its reply-to.
                session.CreateProducer(received.JMSReplyTo).Send(session.CreateTextMessage("answer"), DeliveryMode.NonPersistent, 4, 0);
                Assert.Equal("answer", replies.ReceiveTextMessageWithNoWait());
            }
        }

        [Fact]
        public void RawReceiveReturnsTheMessageThatMatchesTheSelector()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            foreach (string color in new[] { "red", "blue", "it's" })
            {
                ITextMessage message = writer.GetXmsSession().CreateTextMessage(color);
                message.SetStringProperty("Color", color);
                // Size is the text length: red 3, blue 4, it's 4.
                message.SetIntProperty("Size", color.Length);
                writer.SendTextMessage(message);
            }

            Assert.Equal("blue", ((ITextMessage)reader.ReceiveMessage(100, "Color = 'blue' AND Size = 4")).Text);
            // Inside a selector a quote is doubled, so 'it''s' matches the text it's.
            Assert.Equal("it's", ((ITextMessage)reader.ReceiveMessage(100, "Color='it''s'")).Text);
            // red has Size 3, so this selector matches nothing and the -1 receive gives null.
            Assert.Null(reader.ReceiveMessage(-1, "Color = 'red' AND Size = 4"));
            // The test expects this LIKE selector to fail inside XMS, with the error wrapped in a
            // plain Exception, and red to stay on the queue.
            Exception bad = Assert.Throws<Exception>(() => reader.ReceiveMessage(-1, "Color LIKE 'r%'"));
            Assert.IsType<XMSException>(bad.InnerException);
            Assert.Equal("red", reader.ReceiveTextMessageWithNoWait());
        }

        [Fact]
        public void AnEmptyQueueGivesNothingAtOnceAndTimesOutWhenWaited()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                // With -1 or the no-wait forms, an empty queue yields null, an empty array or an
                // empty file, without throwing.
                Assert.Null(reader.ReceiveTextMessageWithNoWait());
                Assert.Null(reader.ReceiveByteMessageWithNoWait());
                Assert.Empty(reader.ReceiveGroupedByteMessage(-1));
                reader.ReceiveGroupedByteMessage(file, -1);
                Assert.Empty(File.ReadAllBytes(file));
            }
            finally
            {
                File.Delete(file);
            }
            // Given a 50 ms wait on the same empty queue, the typed receives throw
            // PelvomexTimeoutException instead.
            Assert.Throws<PelvomexTimeoutException>(() => reader.ReceiveTextMessage(50));
            Assert.Throws<PelvomexTimeoutException>(() => reader.ReceiveByteMessage(50));
            Assert.Throws<PelvomexTimeoutException>(() => reader.ReceiveGroupedByteMessage(50));

            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            // After the time-outs the reader still receives a message sent later.
            writer.SendTextMessage("still usable");
            Assert.Equal("still usable", reader.ReceiveTextMessage(50));
        }
    }
}
