/*
 * Defines how messages are taken from a queue. They can come as text, as bytes, as grouped bytes
 * or as a raw XMS IMessage. A caller can take them without waiting, by blocking, or within a wait
 * time, optionally matched by correlation ID or selector. Messages can instead be pushed to a
 * registered listener, and an exception listener can be set the same way.
 */
using System;
using System.Transactions;
using TalneNo.Base;

using IBM.XMS;

namespace TalneNo
{
    public interface IPelvomexWmqReader : IPelvomexBaseWmq, IEnlistmentNotification, IDisposable
    {
        string ReceiveTextMessageWithNoWait();

        /// <summary>
        /// Each Obsolete member names its replacement in the attribute text, and callers get a
        /// compiler warning on every use.
        /// </summary>
        [Obsolete("You should use public string ReceivetextMessageWithNoWait() instead")]
        string ReceiveWithNoWait();

        string ReceiveTextMessageWithNoWait(string CorrelationID);

        string ReceiveTextMessage();

        [Obsolete("You should use public string ReceiveTextMessage() instead")]
        string Receive();

        string ReceiveTextMessage(string CorrelationID);

        string ReceiveTextMessage(int WaitTime);

        [Obsolete("You should use public string ReceiveTextMessage(int WaitTime) instead")]
        string Receive(int WaitTime);

        string ReceiveTextMessage(int WaitTime, string CorrelationID);

        byte[] ReceiveByteMessageWithNoWait();

        byte[] ReceiveByteMessageWithNoWait(string CorrelationID);

        byte[] ReceiveByteMessage();

        byte[] ReceiveByteMessage(string CorrelationID);

        byte[] ReceiveByteMessage(int WaitTime);

        byte[] ReceiveByteMessage(int WaitTime, string CorrelationID);
        
        byte[] ReceiveGroupedByteMessage(int WaitTime);

        byte[] ReceiveGroupedByteMessage(int WaitTime, string CorrelationId);

        /// <summary>
        /// Unlike the byte[] overloads, these return void, so FilePath is the only place in the
        /// signature where received content can go.
        /// </summary>
        void ReceiveGroupedByteMessage(string FilePath, int WaitTime);

        void ReceiveGroupedByteMessage(string FilePath, int WaitTime, string CorrelationId);

        /// <summary>
        /// This is the only receive member that takes a Selector, and it returns the XMS IMessage
        /// itself, leaving header and body access to the caller.
        /// </summary>
        IMessage ReceiveMessage(int WaitTime, string Selector);

        [Obsolete("You should use public void SetMessageListener(MessageListener messageListener) instead")]
        void AddMessageListener(MessageListener messageListener);

        /// <summary>
        /// SetMessageListener pairs with RemoveMessageListener, and the Obsolete AddMessageListener
        /// takes the same MessageListener delegate.
        /// </summary>
        void SetMessageListener(MessageListener messageListener);

        void RemoveMessageListener();

        /// <summary>
        /// SetExceptionListener pairs with RemoveExceptionListener in the same way the message
        /// listener members do.
        /// </summary>
        void SetExceptionListener(ExceptionListener exceptionListener);

        void RemoveExceptionListener();

        void Dispose();
    }
}
