// Stand-in for IBM's XMS .NET client, which the package registry here does not serve: the public
// types and members that TalneNo calls, backed by the in-process queue manager in this folder.
// Nothing here opens a socket; the connection settings are kept, not used.
using System;

namespace IBM.XMS
{
    public static class XMSC
    {
        public const int CT_WMQ = 1;

        public const int WMQ_CM_BINDINGS = 0;
        public const int WMQ_CM_CLIENT = 1;
        public const int WMQ_CM_CLIENT_UNMANAGED = 5;

        public const string WMQ_HOST_NAME = "XMSC_WMQ_HOST_NAME";
        public const string WMQ_PORT = "XMSC_WMQ_PORT";
        public const string WMQ_CHANNEL = "XMSC_WMQ_CHANNEL";
        public const string WMQ_QUEUE_MANAGER = "XMSC_WMQ_QUEUE_MANAGER";
        public const string WMQ_CONNECTION_MODE = "XMSC_WMQ_CONNECTION_MODE";
        public const string WMQ_SSL_CIPHER_SPEC = "XMSC_WMQ_SSL_CIPHER_SPEC";
        public const string WMQ_SSL_KEY_REPOSITORY = "XMSC_WMQ_SSL_KEY_REPOSITORY";
        public const string WMQ_SSL_CIPHER_SUITE = "XMSC_WMQ_SSL_CIPHER_SUITE";
        public const string WMQ_SSL_PEER_NAME = "XMSC_WMQ_SSL_PEER_NAME";
        public const string USERID = "XMSC_USERID";
        public const string PASSWORD = "XMSC_PASSWORD";
    }

    public enum DeliveryMode
    {
        NonPersistent,
        Persistent
    }

    public enum AcknowledgeMode
    {
        AutoAcknowledge
    }

    public delegate void MessageListener(IMessage message);

    public delegate void ExceptionListener(Exception exception);

    public class XMSException : Exception
    {
        public XMSException(string message) : this(message, null)
        {
        }

        public XMSException(string message, Exception linkedException) : base(message)
        {
            LinkedException = linkedException;
        }

        public Exception LinkedException { get; private set; }
    }

    public class MessageEOFException : XMSException
    {
        public MessageEOFException(string message) : base(message)
        {
        }
    }

    public interface IPropertyContext
    {
        void SetStringProperty(string name, string value);
        void SetIntProperty(string name, int value);
        void SetBooleanProperty(string name, bool value);
        string GetStringProperty(string name);
        int GetIntProperty(string name);
    }

    public interface IConnectionFactory : IPropertyContext
    {
        IConnection CreateConnection();
    }

    /// <summary>
    /// Holds the settings of the factory that made it.
    /// </summary>
    public interface IConnection : IPropertyContext
    {
        ExceptionListener ExceptionListener { get; set; }
        ISession CreateSession(bool transacted, AcknowledgeMode acknowledgeMode);
        void Start();
        void Close();
    }

    public interface ISession
    {
        /// <summary>
        /// Takes a queue name or the form "queue://QMGR/QUEUE".
        /// </summary>
        IDestination CreateQueue(string queueName);
        IMessageConsumer CreateConsumer(IDestination destination);
        IMessageConsumer CreateConsumer(IDestination destination, string selector);
        IMessageProducer CreateProducer(IDestination destination);
        ITextMessage CreateTextMessage(string text);
        IBytesMessage CreateBytesMessage();
        void Commit();
        void Rollback();
        void Close();
    }

    public interface IDestination : IDisposable
    {
    }

    public interface IMessageConsumer : IDisposable
    {
        MessageListener MessageListener { get; set; }

        /// <summary>
        /// Waits without limit for 0, else that many milliseconds; null when the time runs out.
        /// </summary>
        IMessage Receive(long timeout);
        IMessage ReceiveNoWait();
        void Close();
    }

    public interface IMessageProducer : IDisposable
    {
        /// <summary>
        /// A timeToLive above 0 is the message's lifetime in milliseconds.
        /// </summary>
        void Send(IMessage message, DeliveryMode deliveryMode, int priority, long timeToLive);
        void Close();
    }

    public interface IMessage : IPropertyContext
    {
        string JMSMessageID { get; }
        string JMSCorrelationID { get; set; }
        IDestination JMSReplyTo { get; set; }
        DeliveryMode JMSDeliveryMode { get; set; }
        int JMSPriority { get; }
    }

    public interface ITextMessage : IMessage
    {
        string Text { get; }
    }

    public interface IBytesMessage : IMessage
    {
        long BodyLength { get; }
        void WriteBytes(byte[] value);
        void WriteByte(byte value);
        int ReadBytes(byte[] array);
        byte ReadByte();
    }

    public class XMSFactoryFactory
    {
        private XMSFactoryFactory()
        {
        }

        /// <summary>
        /// Only CT_WMQ exists here.
        /// </summary>
        public static XMSFactoryFactory GetInstance(int connectionType)
        {
            return new XMSFactoryFactory();
        }

        public IConnectionFactory CreateConnectionFactory()
        {
            return new ConnectionFactory();
        }
    }
}
