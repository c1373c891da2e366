/*
 * Sends text and byte messages to an IBM MQ queue through XMS, using the session, destination,
 * lock and transaction helpers inherited from PelvomexBaseWmq. Each public send method builds or
 * takes a message, optionally stamps header metadata, a correlation ID or message-group
 * properties, and passes it to SendToWmq. SendToWmq opens a producer for that one send, applies
 * the writer-wide correlation and reply-to settings, sends, commits or rolls back when the base
 * class says a transaction boundary is reached, and closes the producer. Large payloads, from an
 * array or a file, are split into numbered messages that share one group ID, and the last one is
 * flagged.
 */
using System;
using IBM.XMS;
using TalneNo.Base;
using TalneNo.Metadata;
using TalneNo.Utils;

namespace TalneNo
{
    public class PelvomexWmqWriter : PelvomexBaseWmq, IPelvomexWmqWriter
    {
        /// <summary>
        /// Writer-wide correlation ID set through CorrelationID; when not null, SendToWmq writes it
        /// onto every outgoing message, replacing any correlation ID a send method set.
        /// </summary>
        private String theCorrelationID;

        /// <summary>
        /// The constructors only forward connection settings, and optionally the transacted flag,
        /// to the base class.
        /// </summary>
        public PelvomexWmqWriter(String Host, int Port, String QueueManager, String Queue, String Channel) :
            base(Host, Port, QueueManager, Queue, Channel)
        {
            
        }

        public PelvomexWmqWriter(String Host, int Port, String QueueManager, String Queue, String Channel, bool Transacted) :
            base(Host, Port, QueueManager, Queue, Channel, Transacted)
        {
           
        }

        public PelvomexWmqWriter(IPelvomexWmqConnectionInfo ConnectionInfo) :
            base(ConnectionInfo)
        {
           
        }

        public PelvomexWmqWriter(IPelvomexWmqConnectionInfo ConnectionInfo, bool Transacted) :
            base(ConnectionInfo, Transacted)
        {
            
        }
        
        public String SendTextMessage(String Message)
        {
            // Every send holds lockObj, so callers on different threads never use the shared
            // session and producer field at the same time.
            lock (lockObj)
            {
                IMessage newMsg = session.CreateTextMessage(Message);
                SendToWmq(newMsg);
                // The message ID is read after SendToWmq, because the provider assigns it when the
                // message is sent.
                return newMsg.JMSMessageID;
            }
        }

        public String SendTextMessage(ITextMessage TextMessage)
        {
            lock (lockObj)
            {
                SendToWmq(TextMessage);
                return TextMessage.JMSMessageID;
            }
        }

        public String SendTextMessage(String Message, IPelvomexHeaderMetadata Metadata)
        {
            lock (lockObj)
            {
                IMessage newMsg = session.CreateTextMessage(Message);
                // The metadata is applied to the new message before sending, and the returned ID
                // is read from that same new message.
                SendToWmq(GetPelvomexPreparedMessage(newMsg, Metadata));
                return newMsg.JMSMessageID;
            }
        }

        public String SendTextMessage(ITextMessage TextMessage, IPelvomexHeaderMetadata Metadata)
        {
            lock (lockObj)
            {
                SendToWmq(GetPelvomexPreparedMessage(TextMessage, Metadata));
                return TextMessage.JMSMessageID;
            }
        }

        public String SendTextMessage(String Message, String CorrelationId)
        {
            lock (lockObj)
            {
                IMessage newMsg = session.CreateTextMessage(Message);
                // This per-call correlation ID is kept only while the CorrelationID property is
                // null; otherwise SendToWmq overwrites it.
                newMsg.JMSCorrelationID = CorrelationId;
                SendToWmq(newMsg);
                return newMsg.JMSMessageID;
            }
        }

        public String SendByteMessage(byte[] Message)
        {
            lock (lockObj)
            {
                IMessage newMsg = session.CreateBytesMessage();
                ((IBytesMessage)newMsg).WriteBytes(Message);
                SendToWmq(newMsg);
                return newMsg.JMSMessageID;
            }
        }

        public String SendByteMessage(IBytesMessage BytesMessage)
        {
            lock (lockObj)
            {
                SendToWmq(BytesMessage);
                return BytesMessage.JMSMessageID;
            }
        }

        public String SendByteMessage(byte[] Message, String CorrelationId)
        {
            lock (lockObj)
            {
                IMessage newMsg = session.CreateBytesMessage();
                ((IBytesMessage)newMsg).WriteBytes(Message);
                newMsg.JMSCorrelationID = CorrelationId;
                SendToWmq(newMsg);
                return newMsg.JMSMessageID;
            }
        }

        public String SendByteMessage(byte[] Message, IPelvomexHeaderMetadata Metadata)
        {
            lock (lockObj)
            {
                // Metadata is applied to the empty bytes message first, and the payload is written
                // into the prepared message afterwards.
                IMessage newMsg = GetPelvomexPreparedMessage(session.CreateBytesMessage(), Metadata);
                ((IBytesMessage)newMsg).WriteBytes(Message);
                SendToWmq(newMsg);
                return newMsg.JMSMessageID;
            }
        }

        public String SendByteMessage(IBytesMessage BytesMessage, IPelvomexHeaderMetadata Metadata)
        {
            lock (lockObj)
            {
                IMessage newMsg = GetPelvomexPreparedMessage(BytesMessage, Metadata);
                SendToWmq(newMsg);
                // The ID comes from the prepared message, because that is the object actually
                // sent.
                return newMsg.JMSMessageID;
            }
        }

        public String SendGroupedByteMessage(byte[] Message, String MsgGroupId, int MsgSequenceNo, bool IsLastMsg)
        {
            // The shorter overloads pass null for the correlation ID and metadata, so the full
            // overload skips both steps.
            return SendGroupedByteMessage(Message, null, MsgGroupId, MsgSequenceNo, IsLastMsg, null);
        }

        public String SendGroupedByteMessage(byte[] Message, String MsgGroupId, int MsgSequenceNo, bool IsLastMsg, IPelvomexHeaderMetadata Metadata)
        {
            return SendGroupedByteMessage(Message, null, MsgGroupId, MsgSequenceNo, IsLastMsg, Metadata);
        }

        /// <summary>
        /// Sends one member of a message group whose ID, sequence number and last flag all come
        /// from the caller; nothing here checks that sequence numbers are consecutive or that a
        /// group is ever closed.
        /// </summary>
        public String SendGroupedByteMessage(byte[] Message, String CorrelationId, String MsgGroupId, int MsgSequenceNo, bool IsLastMsg, IPelvomexHeaderMetadata Metadata)
        {
            lock (lockObj)
            {
                IBytesMessage newMsg = null;
                if (Metadata != null)
                {
                    newMsg = (IBytesMessage)GetPelvomexPreparedMessage(session.CreateBytesMessage(), Metadata);
                }
                else
                {
                    newMsg = session.CreateBytesMessage();
                }

                if (CorrelationId != null)
                {
                    newMsg.JMSCorrelationID = CorrelationId;
                    LogText("JMSCorrelationID=" + CorrelationId);
                }

                newMsg.WriteBytes(Message);
                // JMSXGroupID and JMSXGroupSeq are the standard JMS group properties, so the
                // receiving side can put the parts back together in order.
                newMsg.SetStringProperty("JMSXGroupID", MsgGroupId);
                newMsg.SetIntProperty("JMSXGroupSeq", MsgSequenceNo);

                if (IsLastMsg)
                {
                    // The last-in-group property is set only on the final message;
                    // endTransactionScope is set before SendToWmq runs, so the transaction check
                    // made there sees it.
                    newMsg.SetBooleanProperty("JMS_IBM_Last_Msg_In_Group", IsLastMsg);
                    endTransactionScope = true;
                    LogText("Sending the last message");
                }

                SendToWmq(newMsg);
                return newMsg.JMSMessageID;
            }
        }

        public void SendGroupedByteMessage(byte[] Message, int MaxNoBytesPerMsg)
        {
            SendGroupedByteMessage(Message, MaxNoBytesPerMsg, null);
        }

        /// <summary>
        /// Splits one array into a new group, writing byte by byte, and sends every part inside a
        /// single hold of the lock.
        /// </summary>
        public void SendGroupedByteMessage(byte[] Message, int MaxNoBytesPerMsg, IPelvomexHeaderMetadata Metadata)
        {
            lock (lockObj)
            {
                String groupId = MessageUtil.GenerateMsgGroupId();
                Int32 totalLength = Message.Length;
                // For example, 10 bytes with a limit of 4 give Ceiling(2.5) = 3 messages; an empty
                // array gives 0, so nothing is sent and only the log lines appear.
                int numOfMessages = (int)Math.Ceiling(totalLength / (double)MaxNoBytesPerMsg);
                
                LogText("Number of messages to send: " + numOfMessages);
                LogText("GroupId: " + groupId);

                int totalBytesWritten = 0;
                // Sequence numbers start at 1 and end at numOfMessages, so the part whose number
                // equals numOfMessages is the one flagged as last.
                for (int j = 1; j <= numOfMessages; j++)
                {
                    IBytesMessage bMsg = null;
                    if (Metadata != null)
                    {
                        bMsg = (IBytesMessage)GetPelvomexPreparedMessage(session.CreateBytesMessage(), Metadata);
                    }
                    else
                    {
                        bMsg = session.CreateBytesMessage();
                    }

                    bMsg.SetStringProperty("JMSXGroupID", groupId);
                    bMsg.SetIntProperty("JMSXGroupSeq", j);

                    int bytesWritten = 0;

                    // Each part takes at most MaxNoBytesPerMsg bytes and stops at the end of the
                    // array; in the 10-byte example the parts get 4, 4 and 2 bytes, and
                    // totalBytesWritten carries the position from one part to the next. When only
                    // one message is expected, the second condition lets it take every remaining
                    // byte.
                    for (bytesWritten = 0; bytesWritten < MaxNoBytesPerMsg && totalBytesWritten < Message.Length || (numOfMessages == 1 && totalBytesWritten < Message.Length); bytesWritten++, totalBytesWritten++)
                    {
                        bMsg.WriteByte(Message[totalBytesWritten]);
                    }

                    LogText("Bytes written: " + bytesWritten);

                    if (j == numOfMessages)
                    {
                        bMsg.SetBooleanProperty("JMS_IBM_Last_Msg_In_Group", true);
                        endTransactionScope = true;
                        LogText("Sending last msg");
                    }

                    LogText("Start Sending msg");
                    SendToWmq(bMsg);
                    LogText("End Sending msg");
                }

                LogText("Done - Total Bytes written: " + totalBytesWritten);
            }
        }

        public void SendGroupedByteMessage(String FilePath, int MaxNoBytesPerMsg)
        {
            SendGroupedByteMessage(FilePath, MaxNoBytesPerMsg, null, null);
        }

        public void SendGroupedByteMessage(String FilePath, int MaxNoBytesPerMsg, IPelvomexHeaderMetadata Metadata)
        {
            SendGroupedByteMessage(FilePath, MaxNoBytesPerMsg, null, Metadata);
        }

        /// <summary>
        /// Streams a file in chunks of MaxNoBytesPerMsg bytes and sends each chunk through the
        /// six-argument grouped overload, so the lock is held once per chunk and not for the whole
        /// file.
        /// </summary>
        public void SendGroupedByteMessage(String FilePath, int MaxNoBytesPerMsg, String CorrelationId, IPelvomexHeaderMetadata Metadata)
        {
            
            LogText("Sending the file: " + FilePath);
            String groupId = MessageUtil.GenerateMsgGroupId();
            // The file is opened read-only and closed by the using block, even when a send throws
            // partway through.
            using (System.IO.FileStream fs = new System.IO.FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                LogText("Len: " + fs.Length);
                long fileLen = fs.Length;
                int bytesRead;
                long totalBytesRead = 0;
                int i = 0;
                bool isLastMsg = false;
                // One buffer is reused for every read, so each chunk is copied into an array of
                // exactly bytesRead bytes before it is sent.
                byte[] buffer = new byte[MaxNoBytesPerMsg];

                LogText("Message GroupID: " + groupId);

                while ((bytesRead = fs.Read(buffer, 0, MaxNoBytesPerMsg)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // The last-message flag depends on the running total reaching the length seen
                    // when the file was opened; an empty file sends nothing.
                    if (totalBytesRead == fileLen)
                    {
                        isLastMsg = true;
                    }

                    byte[] msg = new byte[bytesRead];
                    Array.Copy(buffer, msg, bytesRead);
                    i++;
                    LogText("Sending message: " + i);
                    // The same group ID and correlation ID go on every chunk, and i gives the
                    // sequence numbers 1, 2, 3 and so on.
                    SendGroupedByteMessage(msg, CorrelationId, groupId, i, isLastMsg, Metadata);
                }

                LogText("Done");

            }

        }

        /// <summary>
        /// Sends one text message that carries the VCOM routing properties and does not return a
        /// message ID.
        /// </summary>
        public void SendTextMessageToVcomGateway(String Message, String VcomPartner, String VcomSendertag, String VCOMDelimiter)
        {
            lock (lockObj)
            {
                IMessage txtMsg = session.CreateTextMessage(Message);
                txtMsg.JMSDeliveryMode = IBM.XMS.DeliveryMode.Persistent;
                // The partner name is always set, while the sender tag and the delimiter are added
                // only when they are non-empty.
                txtMsg.SetStringProperty("VCOM_Partner_Name", VcomPartner);
                if (!String.IsNullOrEmpty(VcomSendertag))
                    txtMsg.SetStringProperty("VCOM_Sendertag", VcomSendertag);
                if (!String.IsNullOrEmpty(VCOMDelimiter))
                    txtMsg.SetStringProperty("VCOM_Delimiter", VCOMDelimiter);
                SendToWmq(txtMsg);
            }
        }

        /// <summary>
        /// A new producer is created for each message and closed in the finally block, so no
        /// producer stays open between sends.
        /// </summary>
        private void SendToWmq(IMessage Message)
        {
            
            try
            {
                prod = GetProducer(session, dest);
                if (theCorrelationID != null)
                {
                    Message.JMSCorrelationID = theCorrelationID;
                }

                // When the connection info names a reply-to queue, a destination for that queue on
                // the configured queue manager is attached to every message.
                if (connInfo.ReplyToQueueName != null)
                {
                    Message.JMSReplyTo = CreateDestination(session, connInfo.QueueManagerName, connInfo.ReplyToQueueName);
                }
                
                // Delivery mode, priority and time to live come from the base-class settings, not
                // from the message.
                prod.Send(Message, DeliveryMode, Priority, TimeToLive);

                // The commit happens only when the base class reports that this message ends the
                // transaction scope; other sends stay uncommitted.
                if (this.IsTimeToHandleTransaction(Message))
                {
                    Commit();
                }
            }
            catch (XMSException ex)
            {
                // On failure at a transaction boundary, the work is rolled back and the writer is
                // disposed, so the caller needs a new writer afterwards.
                if (this.IsTimeToHandleTransaction(Message))
                {
                    this.Rollback();
                    this.Dispose();
                    
                }
                String msg = ex.Message;
                if (ex.LinkedException != null)
                {
                    // The linked exception's text is added to the message, and the original
                    // exception is kept as the inner exception.
                    msg = msg + " LinkedException: " + ex.LinkedException.Message;
                }
                throw new Exception(msg, ex);
            }
            catch (Exception e)
            {
                if (this.IsTimeToHandleTransaction(Message))
                {
                    this.Rollback();
                    this.Dispose();
                }
                throw e;
            }
            finally
            {
                if (prod != null)
                {
                    prod.Close();
                    prod = null;
                }
            }
        }

        /// <summary>
        /// The property is write-only; setting it to null switches the correlation override off
        /// again.
        /// </summary>
        public String CorrelationID
        {
            set
            {
                theCorrelationID = value;
            }
            
        }
    }
}
