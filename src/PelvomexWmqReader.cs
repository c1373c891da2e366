using System;
using System.IO;
using System.Collections.Generic;
using System.Transactions;

using IBM.XMS;
using TalneNo.Exceptions;
using TalneNo.Base;


namespace TalneNo
{
    /// <summary>    
    /// Implements the PelvomexWmqReader class that is capable to Read messages from a Websphere MQ, as well implement TransactionScope to undo reading.
    /// </summary>
    public class PelvomexWmqReader : PelvomexBaseWmq, IPelvomexWmqReader
    {
        public PelvomexWmqReader(String Host, int Port, String QueueManager, String Queue, String Channel)
            : base(Host, Port, QueueManager, Queue, Channel)
        {
        }
        public PelvomexWmqReader(String Host, int Port, String QueueManager, String Queue, String Channel, Boolean Transacted)
            : base(Host, Port, QueueManager, Queue, Channel, Transacted)
        {
        }
        public PelvomexWmqReader(IPelvomexWmqConnectionInfo ConnectionInfo)
            : base(ConnectionInfo)
        {

        }
        public PelvomexWmqReader(IPelvomexWmqConnectionInfo ConnectionInfo, Boolean Transacted)
            : base(ConnectionInfo, Transacted)
        {
        }

        public String ReceiveTextMessageWithNoWait()
        {
            // A wait time of -1 returns null at once when the queue is empty.
            return ReceiveTextMessage(-1);
        }
        [Obsolete("You should use public string ReceivetextMessageWithNoWait() instead")]
        public String ReceiveWithNoWait()
        {
            return ReceiveTextMessageWithNoWait();
        }
        public string ReceiveTextMessageWithNoWait(String CorrelationID)
        {
            return ReceiveTextMessage(-1, CorrelationID);
        }
        public String ReceiveTextMessage()
        {
            // A wait time of 0 blocks until a message arrives.
            return ReceiveTextMessage(0);
        }
        [Obsolete("You should use public string ReceiveTextMessage() instead")]
        public String Receive()
        {
            return ReceiveTextMessage();
        }
        public String ReceiveTextMessage(String CorrelationID)
        {
            return ReceiveTextMessage(0, CorrelationID);
        }
        public String ReceiveTextMessage(int WaitTime)
        {
            return ReceiveTextMessage(WaitTime, null);
        }
        [Obsolete("You should use public string ReceiveTextMessage(int WaitTime) instead")]
        public String Receive(int WaitTime)
        {
            return ReceiveTextMessage(WaitTime);
        }
        public String ReceiveTextMessage(int WaitTime, String CorrelationID)
        {
            String CorrelationSelector = null;
            if (CorrelationID != null)
            {
                CorrelationSelector = "JMSCorrelationID = '" + EscapeSelectorValue(CorrelationID) + "'";
            }

            // Only a null selector consumes whatever message is next. An empty correlation id
            // still adds a filter.
            IBM.XMS.IMessage msg = ReceiveFromMq(WaitTime, CorrelationSelector, false);
            string txtMsg = null;
            if (msg != null)
            {
                // The cast fails with InvalidCastException if the message received is not a text
                // message.
                txtMsg = ((ITextMessage)msg).Text;
            }
            return txtMsg;
        }
        /// <summary>
        /// Alias for ReceiveByteMessage(int WaitTime)
        /// </summary>
        public Byte[] ReceiveByteMessageWithNoWait()
        {
            // A wait time of -1 returns null at once when the queue is empty.
            return ReceiveByteMessage(-1);
        }
        public Byte[] ReceiveByteMessageWithNoWait(String CorrelationID)
        {
            return ReceiveByteMessage(-1, CorrelationID);
        }
        /// <summary>
        /// Alias for ReceiveByteMessage(0)
        /// </summary>
        /// <returns>Byte[] array containing the read message</returns>
        public Byte[] ReceiveByteMessage()
        {
            return ReceiveByteMessage(0);
        }
        public Byte[] ReceiveByteMessage(String CorrelationID)
        {
            return ReceiveByteMessage(0, CorrelationID);
        }
        public Byte[] ReceiveByteMessage(int WaitTime)
        {
            return ReceiveByteMessage(WaitTime, null);
        }
        /// <summary>
        /// Receives one message from the XMS queue.
        /// If the queue is transacted, this method should implicitly start a transaction on the clientside and the message should be handled within the TransactionScope if there are no errors.
        /// </summary>
        /// <param name="WaitTime">The time to wait for a message, 0 is infinite, -1 is NoWait, postive numbers is the number of ms</param>
        /// <returns>Byte[] array containing the read message</returns>
        public Byte[] ReceiveByteMessage(int WaitTime, String CorrelationID)
        {
            String CorrelationSelector = null;
            if (CorrelationID != null)
            {
                CorrelationSelector = "JMSCorrelationID = '" + EscapeSelectorValue(CorrelationID) + "'";
            }

            IBM.XMS.IMessage msg = ReceiveFromMq(WaitTime, CorrelationSelector, false);
            byte[] msgArray = null;
            if (msg != null)
            {
                // The cast fails with InvalidCastException for a non-bytes message. The array is
                // sized from BodyLength so ReadBytes fills the whole body.
                msgArray = new byte[((IBytesMessage)msg).BodyLength];
                ((IBytesMessage)msg).ReadBytes(msgArray);
            }
            return msgArray;
        }

        public void ReceiveGroupedByteMessage(String FilePath, int WaitTime)
        {
            ReceiveGroupedByteMessage(FilePath, WaitTime, null);
        }

        public void ReceiveGroupedByteMessage(String FilePath, int WaitTime, String CorrelationId)
        {

            // CreateNew throws IOException if the file already exists. The file is created before
            // anything is read, so an empty file is left behind when no group arrives or a part of
            // it is missing.
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(new FileStream(FilePath, System.IO.FileMode.CreateNew, System.IO.FileAccess.ReadWrite)))
            {
                String Selector = "JMS_IBM_Last_Msg_In_Group=TRUE";
                if (CorrelationId != null)
                {
                    Selector += " AND JMSCorrelationID='" + EscapeSelectorValue(CorrelationId) + "'";
                }
                LogText("Receive last message with selector: " + Selector);

                // The last part is read first because its JMSXGroupSeq gives the part count. For
                // example, iLast = 4 means parts 1 to 3 are fetched in the loop below.
                IBM.XMS.IMessage mLast = ReceiveFromMq(WaitTime, Selector, true);
                if (mLast != null)
                {
                    int iLast = mLast.GetIntProperty("JMSXGroupSeq");
                    string GroupId = mLast.GetStringProperty("JMSXGroupID");

                    LogText("Got the last message with JMSXGroupSeq=" + iLast + " and JMSXGroupID=" + GroupId);

                    bool CouldNotReceiveAll = false;

                    for (int i = 1; i < iLast && !CouldNotReceiveAll; i++)
                    {
                        String PartSelector = "JMSXGroupID='" + EscapeSelectorValue(GroupId) + "' AND JMSXGroupSeq=" + i;

                        if (CorrelationId != null)
                        {
                            PartSelector += " AND JMSCorrelationID='" + EscapeSelectorValue(CorrelationId) + "'";
                        }

                        LogText("Get message with selector: " + PartSelector);
                        // With iLast = 4 this runs at i = 3, before the final middle part is
                        // received. When iLast is 1 the loop body never runs, so the flag is not
                        // set here.
                        if (i + 1 == iLast)
                        {
                            LogText("Reading last message in group");
                            endTransactionScope = true;
                        }
                        // With WaitTime of 0 or more, a missing part throws a timeout instead of
                        // returning null. The rollback branch below is reached only in no-wait
                        // mode.
                        IBM.XMS.IMessage mPart = ReceiveFromMq(WaitTime, PartSelector, true);
                        if (mPart != null)
                        {
                            LogText("Received one message with " + ((IBytesMessage)mPart).BodyLength + " bytes");

                            long len = ((IBytesMessage)mPart).BodyLength;
                            byte[] b = new byte[len];
                            ((IBytesMessage)mPart).ReadBytes(b);
                            bw.Write(b);
                        }
                        else
                        {
                            LogText("Could not Receive any message");
                            CouldNotReceiveAll = true;
                        }
                    }

                    // The last part is written only after all earlier parts, so the output holds
                    // the parts in sequence order.
                    if (CouldNotReceiveAll)
                    {
                        Rollback();
                        bw.BaseStream.SetLength(0);
                    }
                    else
                    {
                        LogText("Append the last message with " + ((IBytesMessage)mLast).BodyLength + " bytes");

                        try
                        {
                            long len = ((IBytesMessage)mLast).BodyLength;
                            byte[] b = new byte[len];
                            ((IBytesMessage)mLast).ReadBytes(b);
                            bw.Write(b);
                        }
                        catch (MessageEOFException e)
                        {
                            LogText("-= MessageEOFException =- " + e.Message);
                        }

                        if (Transaction.Current == null) Commit();
                    }

                }
                else
                {
                    LogText("No messages with selector: " + Selector);
                }
                bw.Close();
            }


        }
        public Byte[] ReceiveGroupedByteMessage(int WaitTime)
        {
            return ReceiveGroupedByteMessage(WaitTime, null);
        }
        public Byte[] ReceiveGroupedByteMessage(int WaitTime, String CorrelationId)
        {

            String Selector = "JMS_IBM_Last_Msg_In_Group=TRUE";
            if (CorrelationId != null)
            {
                Selector += " AND JMSCorrelationID='" + EscapeSelectorValue(CorrelationId) + "'";
            }
            LogText("Receive last message with selector: " + Selector);

            // Same order as the file variant: fetch the last part to learn the count, gather parts
            // 1 to iLast-1, then append the last part.
            IBM.XMS.IMessage mLast = ReceiveFromMq(WaitTime, Selector, true);

            List<byte> MessageBuffer = new List<byte>();
            if (mLast != null)
            {
                int iLast = mLast.GetIntProperty("JMSXGroupSeq");
                string GroupId = mLast.GetStringProperty("JMSXGroupID");

                LogText("Got the last message with JMSXGroupSeq=" + iLast + " and JMSXGroupID=" + GroupId);

                bool CouldNotReceiveAll = false;

                for (int i = 1; i < iLast && !CouldNotReceiveAll; i++)
                {
                    String PartSelector = "JMSXGroupID='" + EscapeSelectorValue(GroupId) + "' AND JMSXGroupSeq=" + i;

                    if (CorrelationId != null)
                    {
                        PartSelector += " AND JMSCorrelationID='" + EscapeSelectorValue(CorrelationId) + "'";
                    }

                    LogText("Get message: " + PartSelector);

                    // With iLast = 4 this runs at i = 3, before the final middle part is received.
                    if (i + 1 == iLast)
                    {
                        LogText("Reading last message in group");
                        endTransactionScope = true;
                    }
                    IBM.XMS.IMessage mPart = ReceiveFromMq(WaitTime, PartSelector, true);

                    if (mPart != null)
                    {
                        LogText("Received one message with " + ((IBytesMessage)mPart).BodyLength + " bytes");

                        long len = ((IBytesMessage)mPart).BodyLength;
                        int j;
                        // Copies one byte at a time into the list, so len bytes cost len ReadByte
                        // calls.
                        for (j = 0; j < len; j++)
                            MessageBuffer.Add(((IBytesMessage)mPart).ReadByte());

                        LogText("Num Bytes written: " + j);

                    }
                    else
                    {
                        LogText("Could not Receive any message");
                        CouldNotReceiveAll = true;
                    }
                }

                // A missing part is only possible in no-wait mode, since timed receives throw
                // instead. The parts gathered so far are dropped.
                if (CouldNotReceiveAll)
                {
                    Rollback();
                    MessageBuffer.Clear();
                }
                else
                {
                    LogText("Append the last message with " + ((IBytesMessage)mLast).BodyLength + " bytes");

                    try
                    {
                        long len = ((IBytesMessage)mLast).BodyLength;
                        int i;
                        for (i = 0; i < len; i++)
                            MessageBuffer.Add(((IBytesMessage)mLast).ReadByte());

                        LogText("Num Bytes written: " + i);
                    }
                    catch (MessageEOFException e)
                    {
                        LogText("-= MessageEOFException =- " + e.Message);
                    }

                    if (Transaction.Current == null) Commit();
                }

            }

            // Returns an empty array, never null, when no last-in-group message was found or a
            // part was missing.
            return MessageBuffer.ToArray();
        }

        /// <summary>
        /// Alias for ReceiveFromMq
        /// </summary>
        public IMessage ReceiveMessage(int WaitTime, String Selector)
        {
            return ReceiveFromMq(WaitTime, Selector, false);
        }
        /// <summary>
        /// Add the listener to this consumer.
        /// You can only have one MessageListener per instance of IPelvomexWmqReader, so calling it more than once, will overwrite the last MessageListener
        /// </summary>
        /// <param name="messageListener">The IMessageListner that should be called when messages arrive.</param>
        [Obsolete("You should use public void SetMessageListener(MessageListener messageListener) instead")]
        public void AddMessageListener(MessageListener messageListener)
        {
            SetMessageListener(messageListener);
        }
        public void SetMessageListener(MessageListener messageListener)
        {
            isListener = true;
            // The listener consumer uses no selector, so it gets every message on the destination.
            // A consumer of an earlier listener is closed, so only the new listener gets messages.
            if (cons != null) cons.Close();
            cons = GetConsumer(session, dest);
            cons.MessageListener = messageListener;
        }

        /// <summary>
        /// Removes the MessageListener if one exists on this IMessageListner.
        /// </summary>
        public void RemoveMessageListener()
        {
            cons.MessageListener = null;
            isListener = false;
        }
        /// <summary>
        /// Sets the exceptionListener for this instance of IPelvomexWmqReader, this will overwrite the last set exceptionListner if there was any
        /// </summary>
        /// <param name="exceptionListener">The exceptionListener you want to set</param>
        public void SetExceptionListener(ExceptionListener exceptionListener)
        {
            // Set on the connection, so it covers every session and consumer made from it.
            conn.ExceptionListener = exceptionListener;
        }
        /// <summary>
        /// Removes the exceptionListener for this instance of IPelvomexWmqReader
        /// </summary>
        public void RemoveExceptionListener()
        {
            conn.ExceptionListener = null;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside the quoted selector literal, e.g.
        /// O'Brien becomes O''Brien.
        /// </summary>
        private static String EscapeSelectorValue(String Value)
        {
            return Value == null ? null : Value.Replace("'", "''");
        }

        /// <summary>
        /// Every receive goes through here, under the lock. Each call uses a consumer of its own and
        /// closes it afterwards; the cons field stays the listener's.
        /// </summary>
        private IMessage ReceiveFromMq(int WaitTime, String Selector, Boolean PartOfGroupedMsg)
        {
            IBM.XMS.IMessage msg = null;
            IMessageConsumer cons = null;
            lock (lockObj)
            {
                try
                {
                    if (Selector != null)
                    {
                        cons = GetConsumer(session, dest, Selector);
                        LogText("Using Selector: " + Selector);
                    }
                    else
                    {
                        cons = GetConsumer(session, dest);
                    }
                    // Any value of -1 or below polls once and returns null on an empty queue. Zero
                    // or a positive value goes to Receive, where 0 waits without limit and a
                    // positive number is milliseconds.
                    if (WaitTime <= -1)
                    {
                        msg = cons.ReceiveNoWait();
                    }
                    else
                    {
                        msg = cons.Receive(WaitTime);
                        // A timed receive never returns null to the caller: a null result becomes
                        // PelvomexTimeoutException. Only the no-wait path can hand back null.
                        if (msg == null)
                        {
                            throw new PelvomexTimeoutException("Could not receive any message due to timeout (timeout is set to " + WaitTime + " ms)");
                        }
                    }
                    // Parts of a grouped message are not committed one by one. The grouped readers
                    // call Commit or Rollback once for the whole group, or leave the commit to an
                    // ambient TransactionScope.
                    if (IsTimeToHandleTransaction(msg) && !PartOfGroupedMsg)
                    {
                        Commit();
                    }
                    return msg;
                }
                catch (XMSException e)
                {
                    if (IsTimeToHandleTransaction(msg))
                    {
                        Rollback();
                        Dispose();
                    }
                    String ErrorMsg = e.Message;
                    // The XMS message alone often lacks the provider reason, so the linked
                    // exception text is appended. The original exception is kept as the inner
                    // exception.
                    if (e.LinkedException != null) ErrorMsg = ErrorMsg + " LinkedException: " + e.LinkedException.Message;
                    throw new Exception(ErrorMsg, e);
                }
                catch (Exception e)
                {
                    if (IsTimeToHandleTransaction(msg))
                    {
                        Rollback();
                        Dispose();
                    }
                    throw e;
                }
                finally
                {
                    // A new consumer is made on every call because the selector can change between
                    // calls. It is closed here on success and on failure alike.
                    if (cons != null)
                    {
                        cons.Close();
                        cons = null;
                    }
                }
            }
        }

    }
}
