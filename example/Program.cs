/*
 * Runs three round trips on queue manager QM1: a text message with header metadata and one
 * application property from a writer to a reader on ORDERS; a 2500-byte temporary file sent and
 * received with a 1000 argument, then compared byte for byte; and a text request answered by a
 * listener. Each writer, reader and client is disposed at the end of its using block, so the
 * ORDERS pair is closed before the request/reply part opens its own.
 */
using System;
using System.IO;
using System.Linq;
using IBM.XMS;
using TalneNo;
using TalneNo.Metadata;

namespace TalneNo.Example
{
    /// <summary>
    /// Uses the library as a user would, on the in-process XMS stand-in of stubs/IBM.XMS: the host
    /// and port are kept there, but no socket is opened.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            using (PelvomexWmqWriter writer = new PelvomexWmqWriter("localhost", 1414, "QM1", "ORDERS", "SVRCONN"))
            using (PelvomexWmqReader reader = new PelvomexWmqReader("localhost", 1414, "QM1", "ORDERS", "SVRCONN"))
            {
                PelvomexHeaderMetadata metadata = new PelvomexHeaderMetadata("example", "Order", "1.0");
                metadata.AddApplicationMetadata("Customer", "42");
                writer.SendTextMessage("Hello, queue", metadata);
                // The cast to ITextMessage takes the first message on ORDERS to be the text just
                // sent. The sender ID and "Customer" come back as message properties.
                IMessage message = reader.ReceiveMessage(1000, null);
                Console.WriteLine("Text: " + ((ITextMessage)message).Text
                                  + " (sender " + message.GetStringProperty(PelvomexHeaderMetadata.PELVOMEX_SENDER_ID_TAG)
                                  + ", customer " + message.GetStringProperty("Customer") + ")");

                string sentFile = Path.GetTempFileName();
                string receivedFile = sentFile + ".received";
                // (byte)i wraps, so the content repeats 0 to 255; byte 300, for example, holds 44.
                File.WriteAllBytes(sentFile, Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray());
                writer.SendGroupedByteMessage(sentFile, 1000);
                reader.ReceiveGroupedByteMessage(receivedFile, 1000);
                Console.WriteLine("File: " + new FileInfo(receivedFile).Length + " bytes received in a group, equal to the sent file: "
                                  + File.ReadAllBytes(sentFile).SequenceEqual(File.ReadAllBytes(receivedFile)));
                File.Delete(sentFile);
                File.Delete(receivedFile);
            }

            PelvomexWmqConnectionInfo info = new PelvomexWmqConnectionInfo("localhost", "QM1", "SVRCONN", 1414, "REQUESTS", "REPLIES", 5000);
            using (PelvomexWmqReader requests = new PelvomexWmqReader("localhost", 1414, "QM1", "REQUESTS", "SVRCONN"))
            using (PelvomexWmqWriter replies = new PelvomexWmqWriter("localhost", 1414, "QM1", "REPLIES", "SVRCONN"))
            using (PelvomexWmqRequestReply client = new PelvomexWmqRequestReply(info, false))
            {
                // The reply passes the request's JMSMessageID, by which the client picks out its
                // own answer. REQUESTS and REPLIES are the two queue names given in info.
                requests.SetMessageListener(request =>
                    replies.SendTextMessage("Reply to: " + ((ITextMessage)request).Text, request.JMSMessageID));
                Console.WriteLine("Request/reply: " + client.RequestTextMessage("What time is it?"));
            }
        }
    }
}
