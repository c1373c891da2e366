using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using IBM.XMS;
using TalneNo.Exceptions;
using TalneNo.Metadata;
using Xunit;

namespace TalneNo.Tests
{
    public class ListenerAndRequestReplyTests
    {
        /// <summary>
        /// Answers each request on the queue "Q" through a listening reader and a writer on the reply
        /// queue: a text request with its text upper-cased, unless AnswerInBytes is set; anything
        /// else with its bytes reversed.
        /// </summary>
        private class Responder : IDisposable
        {
            private readonly PelvomexWmqReader m_reader;
            private readonly PelvomexWmqWriter m_writer;
            public readonly BlockingCollection<IMessage> Requests = new BlockingCollection<IMessage>();

            public Responder(PelvomexWmqConnectionInfo Info, bool AnswerInBytes)
            {
                m_reader = new PelvomexWmqReader(Mq.Info(Info, "Q"));
                m_writer = new PelvomexWmqWriter(Mq.Info(Info, Info.ReplyToQueueName));
                m_reader.SetMessageListener(request =>
                {
                    Requests.Add(request);
                    IBytesMessage bytes = request as IBytesMessage;
                    if (bytes == null && !AnswerInBytes)
                    {
                        m_writer.SendTextMessage(((ITextMessage)request).Text.ToUpperInvariant(), request.JMSMessageID);
                        return;
                    }
                    // A text request that is answered in bytes has no body to read, so its reply
                    // is an empty bytes message. A bytes request [1, 2, 3] gets [3, 2, 1].
                    byte[] body = new byte[bytes == null ? 0 : bytes.BodyLength];
                    if (bytes != null) bytes.ReadBytes(body);
                    m_writer.SendByteMessage(body.Reverse().ToArray(), request.JMSMessageID);
                });
            }

            public void Dispose()
            {
                m_reader.Dispose();
                m_writer.Dispose();
            }
        }

        [Fact]
        public void AListenerGetsEachMessageUntilItIsRemoved()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            BlockingCollection<string> got = new BlockingCollection<string>();
            writer.SendTextMessage("before");
            reader.AddMessageListener(message => got.Add(((ITextMessage)message).Text));
            writer.SendTextMessage("after");
            // "before" was queued ahead of the listener and still arrives first, since the
            // listener takes the oldest matching message. The 2000 ms bounds each wait for the
            // background thread.
            Assert.True(got.TryTake(out string first, 2000));
            Assert.True(got.TryTake(out string second, 2000));
            Assert.Equal(new[] { "before", "after" }, new[] { first, second });

            // A receive beside the listener leaves the listener's consumer in place.
            Assert.Null(reader.ReceiveTextMessageWithNoWait());
            reader.RemoveMessageListener();
            writer.SendTextMessage("unheard");
            // With the listener removed, the next message stays on the queue for the synchronous
            // receive, and got stays empty.
            Assert.Equal("unheard", reader.ReceiveTextMessage(100));
            Assert.Empty(got);

            // A listener set again replaces the one before, which then gets nothing.
            reader.SetMessageListener(message => got.Add("replaced"));
            BlockingCollection<string> again = new BlockingCollection<string>();
            reader.SetMessageListener(message => again.Add(((ITextMessage)message).Text));
            // The ten sends must reach the new listener in the same order. A message reaching the
            // replaced listener would show up in got.
            for (int i = 0; i < 10; i++) writer.SendTextMessage("again " + i);
            for (int i = 0; i < 10; i++)
            {
                Assert.True(again.TryTake(out string text, 2000));
                Assert.Equal("again " + i, text);
            }
            Assert.Empty(got);
        }

        [Fact]
        public void TheExceptionListenerGetsAsynchronousErrorsUntilItIsRemoved()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter writer = new PelvomexWmqWriter(info);
            using PelvomexWmqReader reader = new PelvomexWmqReader(info);
            BlockingCollection<Exception> errors = new BlockingCollection<Exception>();
            BlockingCollection<string> got = new BlockingCollection<string>();
            reader.SetExceptionListener(e => errors.Add(e));
            reader.SetMessageListener(message =>
            {
                got.Add(((ITextMessage)message).Text);
                if (((ITextMessage)message).Text.StartsWith("fail")) throw new InvalidOperationException("listener failed");
            });

            writer.SendTextMessage("fail 1");
            Assert.True(errors.TryTake(out Exception error, 2000));
            // The listener's exception reaches the exception listener wrapped in an XMSException,
            // whose LinkedException is the thrown one.
            Assert.Equal("listener failed", Assert.IsType<XMSException>(error).LinkedException.Message);

            reader.RemoveExceptionListener();
            writer.SendTextMessage("fail 2");
            writer.SendTextMessage("fine");
            // Take(3) waits without a time limit for the three texts, so delivery has to go on
            // after a listener throws. "fine" is delivered only after "fail 2" has been handled,
            // so an empty errors here shows that the removed exception listener got nothing.
            Assert.Equal(new[] { "fail 1", "fail 2", "fine" }, got.GetConsumingEnumerable().Take(3).ToArray());
            Assert.Empty(errors);
        }

        [Fact]
        public void ARequestGetsTheTextReplyToItsOwnMessageId()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using Responder responder = new Responder(info, false);
            using (PelvomexWmqRequestReply client = new PelvomexWmqRequestReply(info, false))
            {
                Assert.Equal("PING", client.RequestTextMessage("ping"));
                Assert.Equal("OLD", client.Request("old"));
            }
            // This client names its queues itself. "REPLY" must equal info's ReplyToQueueName, the
            // queue the responder writes to.
            using (PelvomexWmqRequestReply client = new PelvomexWmqRequestReply("localhost", 1414, info.QueueManagerName, "Q", "REPLY", "SVRCONN", 2000, true))
            {
                PelvomexHeaderMetadata metadata = new PelvomexHeaderMetadata("me", "Query", "1");
                Assert.Equal("WITH METADATA", client.RequestTextMessage("with metadata", metadata));
                Assert.Equal("OLD METADATA", client.Request("old metadata", metadata));
            }
            // Requests are in send order: "ping" and "old" went without metadata, and indexes 2
            // and 3 went with it. So only index 2 onward carries the sender ID and exchange
            // pattern tags.
            IMessage[] requests = responder.Requests.ToArray();
            Assert.Equal(DeliveryMode.Persistent, requests[0].JMSDeliveryMode);
            Assert.Null(requests[0].GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_SENDER_ID_TAG));
            Assert.Equal("me", requests[2].GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_SENDER_ID_TAG));
            Assert.Equal("RequestReply", requests[2].GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MESSAGE_EXCHANGE_PATTERN_TAG));
        }

        [Fact]
        public void WithoutAResponderTheRequestTimesOut()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            info.TimeOut = 200;
            using PelvomexWmqRequestReply client = new PelvomexWmqRequestReply(info, true);
            Stopwatch watch = Stopwatch.StartNew();
            Assert.Throws<PelvomexTimeoutException>(() => client.RequestTextMessage("anyone?"));
            // 190 rather than 200 leaves room for timer granularity. The timed-out request is
            // still on the request queue afterwards, as the next receive shows.
            Assert.True(watch.ElapsedMilliseconds >= 190);
            using PelvomexWmqReader requests = new PelvomexWmqReader(info);
            Assert.Equal("anyone?", requests.ReceiveTextMessageWithNoWait());
        }

        [Fact]
        public void ARequestGetsTheBytesReply()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using Responder responder = new Responder(info, false);
            using PelvomexWmqRequestReply client = new PelvomexWmqRequestReply(info, true);
            Assert.Equal(new byte[] { 3, 2, 1 }, client.RequestByteMessage(new byte[] { 1, 2, 3 }));
            Assert.Equal(new byte[] { 5, 4 }, client.RequestByteMessage(new byte[] { 4, 5 }, new PelvomexHeaderMetadata("me", "Bin", "1")));
            // Index 1 is the request that was sent with metadata.
            Assert.Equal("RequestReply", responder.Requests.ToArray()[1].GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MESSAGE_EXCHANGE_PATTERN_TAG));

            // Requests from several threads at once, with and without metadata, each get their own reply.
            Mq.OnFourThreads(200, i =>
            {
                byte[] request = new byte[] { (byte)i, 0 };
                // Request {i, 0} is answered with {0, i}, so a reply handed to the wrong thread
                // fails the comparison.
                Assert.Equal(new byte[] { 0, (byte)i }, i % 2 == 0 ? client.RequestByteMessage(request)
                    : client.RequestByteMessage(request, new PelvomexHeaderMetadata("me", "Bin", "1")));
            });
        }

        [Fact]
        public void AReplyToAnotherRequestIsLeftAndAReplyOfTheOtherKindGivesNull()
        {
            PelvomexWmqConnectionInfo info = Mq.Info();
            using PelvomexWmqWriter stray = new PelvomexWmqWriter(Mq.Info(info, "REPLY"));
            // Message IDs here are "ID:" and 48 hex digits, so no request can have "ID:0", and
            // this reply belongs to none of them.
            stray.SendTextMessage("not yours", "ID:0");
            using Responder responder = new Responder(info, true);
            using PelvomexWmqRequestReply client = new PelvomexWmqRequestReply(info, false);
            // Here the responder answers text in bytes, and the client gives null for a reply that
            // is not text. The stray reply is left on REPLY, as the last receive shows.
            Assert.Null(client.RequestTextMessage("text please"));
            using PelvomexWmqReader replies = new PelvomexWmqReader(Mq.Info(info, "REPLY"));
            Assert.Equal("not yours", replies.ReceiveTextMessageWithNoWait());
        }
    }
}
