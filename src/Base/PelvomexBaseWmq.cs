/*
 * Opens an XMS connection to an IBM MQ queue manager from one set of connection settings and keeps
 * one session and one queue destination for derived classes to build producers and consumers on.
 * It also holds the per-send settings (time to live, delivery mode, priority) and stamps outgoing
 * messages with header and application properties. When transacted, IsTimeToHandleTransaction
 * decides per message whether the session should be committed now. Messages of a group wait until
 * endTransactionScope is set. Inside an ambient System.Transactions transaction the object enlists
 * itself instead, and that transaction's outcome drives the session commit or rollback.
 */
using System;
using System.Collections;
using System.Transactions;

using IBM.XMS;
using TalneNo.Metadata;

namespace TalneNo.Base
{
    /// <summary>
    /// Connection, session and destination shared by reader, writer and request/reply, with the
    /// per-message send settings and the transaction handling they rest on.
    /// </summary>
    public class PelvomexBaseWmq : IPelvomexBaseWmq
    {
        protected IPelvomexWmqConnectionInfo connInfo;
        protected IConnection conn;
        protected ISession session;
        protected IDestination dest;
        /// <summary>
        /// Neither prod nor cons is assigned in this class; they stay null until assigned through
        /// GetProducer or GetConsumer, and Dispose closes them only if set.
        /// </summary>
        protected IMessageProducer prod;
        protected IMessageConsumer cons;
        protected Object lockObj = new Object();
        protected bool isListener;
        /// <summary>
        /// Set before the last message of a group, so the group is committed once, at its end.
        /// </summary>
        protected bool endTransactionScope;

        private bool m_transacted;
        /// <summary>
        /// The ambient transaction already joined, so several sends inside one transaction enlist
        /// only once.
        /// </summary>
        private Transaction m_enlistedTransaction;
        private long m_timeToLive;
        /// <summary>
        /// Defaults for every send until changed: non-persistent, priority 4.
        /// </summary>
        private DeliveryMode m_deliveryMode = DeliveryMode.NonPersistent;
        private int m_priority = 4;

        #region Constructors

        public PelvomexBaseWmq(String Host, int Port, String QueueManager, String Queue, String Channel)
            : this(Host, Port, QueueManager, Queue, Channel, false)
        {
        }

        public PelvomexBaseWmq(String Host, int Port, String QueueManager, String Queue, String Channel, Boolean Transacted)
            : this(new PelvomexWmqConnectionInfo(Host, QueueManager, Channel, Port, Queue), Transacted)
        {
        }

        public PelvomexBaseWmq(IPelvomexWmqConnectionInfo ConnectionInfo)
            : this(ConnectionInfo, false)
        {
        }

        /// <summary>
        /// Connects with every setting of ConnectionInfo that is set, opens one session and the
        /// destination for DestinationQueue, and starts the connection.
        /// </summary>
        public PelvomexBaseWmq(IPelvomexWmqConnectionInfo ConnectionInfo, Boolean Transacted)
        {
            connInfo = ConnectionInfo;
            // Stored before the try so that Commit and Rollback know the mode even when setup
            // fails part way.
            m_transacted = Transacted;
            try
            {
                IConnectionFactory factory = XMSFactoryFactory.GetInstance(XMSC.CT_WMQ).CreateConnectionFactory();
                SetIfSet(factory, XMSC.WMQ_HOST_NAME, connInfo.HostName);
                // Port and connection mode are ints and always set; the string settings below are
                // skipped when null, leaving the factory's own value.
                factory.SetIntProperty(XMSC.WMQ_PORT, connInfo.PortNumber);
                SetIfSet(factory, XMSC.WMQ_CHANNEL, connInfo.ChannelName);
                SetIfSet(factory, XMSC.WMQ_QUEUE_MANAGER, connInfo.QueueManagerName);
                factory.SetIntProperty(XMSC.WMQ_CONNECTION_MODE, connInfo.ConnectionMode);
                SetIfSet(factory, XMSC.WMQ_SSL_CIPHER_SPEC, connInfo.SslCipherSpec);
                SetIfSet(factory, XMSC.WMQ_SSL_KEY_REPOSITORY, connInfo.SslKeyRepository);
                SetIfSet(factory, XMSC.WMQ_SSL_CIPHER_SUITE, connInfo.SslCipherSuite);
                SetIfSet(factory, XMSC.WMQ_SSL_PEER_NAME, connInfo.SslPeerName);
                SetIfSet(factory, XMSC.USERID, connInfo.UserId);
                SetIfSet(factory, XMSC.PASSWORD, connInfo.Password);

                conn = factory.CreateConnection();
                // The Transacted flag decides whether sends and receives on this session wait for
                // Commit or Rollback.
                session = conn.CreateSession(Transacted, AcknowledgeMode.AutoAcknowledge);
                dest = CreateDestination(session, connInfo.QueueManagerName, connInfo.DestinationQueue);
                // Start comes last, after the session and destination exist.
                conn.Start();
            }
            catch (XMSException e)
            {
                // Closes whatever was created before the failure; fields still null are skipped.
                Dispose();
                String ErrorMsg = e.Message;
                // The linked exception's message is appended so that callers see both texts in one
                // message.
                if (e.LinkedException != null) ErrorMsg = ErrorMsg + " LinkedException: " + e.LinkedException.Message;
                // Rethrown as a plain Exception with the XMS exception kept as inner exception.
                throw new Exception(ErrorMsg, e);
            }
        }

        private static void SetIfSet(IConnectionFactory Factory, String Name, String Value)
        {
            // Only null is skipped; an empty string is still set on the factory.
            if (Value != null) Factory.SetStringProperty(Name, Value);
        }
        #endregion

        #region IDisposable Methods

        /// <summary>
        /// Closes consumer, producer, session and connection; a second call does nothing more.
        /// </summary>
        public void Dispose()
        {
            // Closed from the innermost object outward: consumer and producer first, then the
            // session that made them, then the connection.
            if (cons != null) cons.Close();
            if (prod != null) prod.Close();
            if (session != null) session.Close();
            if (conn != null) conn.Close();
        }
        #endregion

        #region Base functions

        public ISession GetXmsSession()
        {
            return session;
        }

        public void CloseConnection()
        {
            // Closes only the connection; the session and producer stay referenced, and a later
            // Dispose closes them again.
            conn.Close();
        }

        public void SetTimeToLive(long jmsExpiration)
        {
            TimeToLive = jmsExpiration;
        }

        /// <summary>
        /// Milliseconds a sent message lives; 0 means it never expires.
        /// </summary>
        public long TimeToLive
        {
            get { return m_timeToLive; }
            set { m_timeToLive = value; }
        }

        public DeliveryMode DeliveryMode
        {
            get { return m_deliveryMode; }
            set { m_deliveryMode = value; }
        }

        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }
        #endregion

        #region Deprecated stuff

        [Obsolete("You should use public long TimeToLive instead")]
        public long ExpirationTime
        {
            get { return TimeToLive; }
            set { TimeToLive = value; }
        }
        #endregion

        #region Helpers for the subclasses

        protected IMessageConsumer GetConsumer(ISession Session, IDestination Destination)
        {
            return Session.CreateConsumer(Destination);
        }

        protected IMessageConsumer GetConsumer(ISession Session, IDestination Destination, String Selector)
        {
            return Session.CreateConsumer(Destination, Selector);
        }

        protected IMessageProducer GetProducer(ISession Session, IDestination Destination)
        {
            return Session.CreateProducer(Destination);
        }

        protected IDestination CreateDestination(ISession Session, String QueueManagerName, String QueueName)
        {
            return Session.CreateQueue("queue://" + QueueManagerName + "/" + QueueName);
        }

        /// <summary>
        /// Writes the line to the console only while the connection info's trace is enabled.
        /// </summary>
        protected void LogText(String Text)
        {
            if (connInfo.isTraceEnabled()) Console.WriteLine(Text);
        }

        /// <summary>
        /// Sets the header fields and every application key/value as string properties of
        /// Message, and returns it.
        /// </summary>
        protected IMessage GetPelvomexPreparedMessage(IMessage Message, IPelvomexHeaderMetadata Metadata)
        {
            Message.SetStringProperty(PelvomexHeaderMetadata.PELVOMEX_SENDER_ID_TAG, Metadata.SenderId);
            Message.SetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MSG_TYPE_TAG, Metadata.MsgType);
            Message.SetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MSG_TYPE_VERSION, Metadata.MsgTypeVersion);
            Message.SetStringProperty(PelvomexHeaderMetadata.PELVOMEX_MESSAGE_EXCHANGE_PATTERN_TAG, Metadata.MsgExchangePattern);
            Message.SetStringProperty(PelvomexHeaderMetadata.PELVOMEX_HEADER_VERSION_TAG, Metadata.HeaderVersion);
            Message.SetStringProperty(PelvomexHeaderMetadata.PELVOMEX_SEND_TIME_TAG, Metadata.FormattedSendTime);
            // Every key and value is cast to String, so a non-string entry throws
            // InvalidCastException part way through, with the earlier properties already set.
            foreach (DictionaryEntry entry in Metadata.AppDefinedMetadata)
            {
                // Application keys are set after the header tags, so a key equal to a header tag
                // overwrites that header value.
                Message.SetStringProperty((String)entry.Key, (String)entry.Value);
            }
            return Message;
        }
        #endregion

        #region Transactions

        /// <summary>
        /// True when the session should be committed (or, on an error path, rolled back) now: never
        /// for an untransacted session, nor inside an ambient transaction, which this object joins
        /// instead; for a part of a group only at its end; otherwise always, for a null message too.
        /// </summary>
        protected bool IsTimeToHandleTransaction(IMessage Message)
        {
            if (!m_transacted) return false;

            bool isTime = true;
            // A group member only triggers a commit if endTransactionScope was set before it; the
            // flag is cleared here, so it covers exactly one message.
            if (Message != null && Message.GetStringProperty("JMSXGroupID") != null)
            {
                isTime = endTransactionScope;
                endTransactionScope = false;
            }

            // Checked after the group handling, so endTransactionScope is cleared even when an
            // ambient transaction then takes over.
            Transaction current = Transaction.Current;
            if (current != null)
            {
                // For example, two sends inside one TransactionScope: the first enlists and stores
                // the transaction, and the second finds it equal and skips enlisting. Both return
                // false, and the session is committed or rolled back once, through the enlistment
                // callbacks.
                if (current != m_enlistedTransaction)
                {
                    current.EnlistVolatile(this, EnlistmentOptions.None);
                    m_enlistedTransaction = current;
                }
                return false;
            }
            return isTime;
        }

        protected void Commit()
        {
            // Does nothing for an untransacted session, so callers need not check the mode.
            if (m_transacted) session.Commit();
        }

        protected void Rollback()
        {
            if (m_transacted) session.Rollback();
        }

        public void Prepare(PreparingEnlistment preparingEnlistment)
        {
            // No work is staged here, so this object always votes prepared.
            preparingEnlistment.Prepared();
        }

        public void Commit(Enlistment enlistment)
        {
            // Commits the session and then reports the enlistment done.
            Commit();
            enlistment.Done();
        }

        public void Rollback(Enlistment enlistment)
        {
            Rollback();
            enlistment.Done();
        }

        public void InDoubt(Enlistment enlistment)
        {
            // An in-doubt outcome is handled like an abort: the session's pending work is rolled
            // back.
            Rollback();
            enlistment.Done();
        }
        #endregion
    }
}
