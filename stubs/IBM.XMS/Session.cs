// Stand-in for IBM's XMS .NET client: sessions, destinations, producers and consumers over the
// in-process queue manager of QueueManager.cs.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

namespace IBM.XMS
{
    internal class Session : ISession
    {
        internal readonly Connection m_connection;
        private readonly bool m_transacted;
        private bool m_closed;
        private readonly List<KeyValuePair<string, Message>> m_sent = new List<KeyValuePair<string, Message>>();
        private readonly List<KeyValuePair<string, Message>> m_received = new List<KeyValuePair<string, Message>>();

        internal Session(Connection connection, bool transacted)
        {
            m_connection = connection;
            m_transacted = transacted;
        }

        internal QueueManager QueueManager
        {
            get { return m_connection.m_queueManager; }
        }

        internal bool IsClosed
        {
            get { return m_closed || m_connection.m_closed; }
        }

        public IDestination CreateQueue(string queueName)
        {
            QueueManager.CheckOpen(IsClosed, "session");
            Match name = Regex.Match(queueName ?? "", "^(?:queue://[^/]*/)?([^/]+)$");
            if (!name.Success) throw new XMSException("Not a queue name: " + queueName);
            return new Destination(name.Groups[1].Value);
        }

        public IMessageConsumer CreateConsumer(IDestination destination)
        {
            return CreateConsumer(destination, null);
        }

        public IMessageConsumer CreateConsumer(IDestination destination, string selector)
        {
            QueueManager.CheckOpen(IsClosed, "session");
            return new Consumer(this, ((Destination)destination).m_name, selector == null ? null : new Selector(selector));
        }

        public IMessageProducer CreateProducer(IDestination destination)
        {
            QueueManager.CheckOpen(IsClosed, "session");
            return new Producer(this, ((Destination)destination).m_name);
        }

        public ITextMessage CreateTextMessage(string text)
        {
            QueueManager.CheckOpen(IsClosed, "session");
            return new TextMessage { Text = text };
        }

        public IBytesMessage CreateBytesMessage()
        {
            QueueManager.CheckOpen(IsClosed, "session");
            return new BytesMessage();
        }

        /// <summary>
        /// Puts the messages sent since the last commit on their queues and forgets those received.
        /// </summary>
        public void Commit()
        {
            // A session that is not transacted commits or rolls back here without error, since its
            // m_sent and m_received stay empty. IBM's XMS throws an IllegalStateException for
            // Commit or Rollback on such a session.
            lock (QueueManager)
            {
                QueueManager.CheckOpen(IsClosed, "session");
                foreach (KeyValuePair<string, Message> sent in m_sent) QueueManager.Queue(sent.Key).Add(sent.Value);
                m_sent.Clear();
                m_received.Clear();
                Monitor.PulseAll(QueueManager);
            }
        }

        public void Rollback()
        {
            lock (QueueManager)
            {
                QueueManager.CheckOpen(IsClosed, "session");
                Undo();
            }
        }

        public void Close()
        {
            lock (QueueManager)
            {
                if (m_closed) return;
                Undo();
                m_closed = true;
                Monitor.PulseAll(QueueManager);
            }
        }

        /// <summary>
        /// Drops the messages sent since the last commit and puts those received back at the front
        /// of their queues, in their order.
        /// </summary>
        private void Undo()
        {
            m_sent.Clear();
            for (int i = m_received.Count - 1; i >= 0; i--)
            {
                QueueManager.Queue(m_received[i].Key).Insert(0, m_received[i].Value);
            }
            m_received.Clear();
            Monitor.PulseAll(QueueManager);
        }

        /// <summary>
        /// The caller holds the queue manager's lock.
        /// </summary>
        internal void Sent(string queueName, Message message)
        {
            if (m_transacted)
            {
                m_sent.Add(new KeyValuePair<string, Message>(queueName, message));
            }
            else
            {
                QueueManager.Queue(queueName).Add(message);
                Monitor.PulseAll(QueueManager);
            }
        }

        /// <summary>
        /// The caller holds the queue manager's lock.
        /// </summary>
        internal void Received(string queueName, Message message)
        {
            if (m_transacted) m_received.Add(new KeyValuePair<string, Message>(queueName, message));
        }
    }

    internal class Destination : IDestination
    {
        internal readonly string m_name;

        internal Destination(string name)
        {
            m_name = name;
        }

        public void Dispose()
        {
        }
    }

    internal class Producer : IMessageProducer
    {
        private static long s_sentCount;
        private readonly Session m_session;
        private readonly string m_queueName;
        private bool m_closed;

        internal Producer(Session session, string queueName)
        {
            m_session = session;
            m_queueName = queueName;
        }

        /// <summary>
        /// Gives the message a new JMSMessageID of "ID:" and 48 hex digits, and the delivery mode,
        /// priority and expiry of this send, then queues a copy of it.
        /// </summary>
        public void Send(IMessage message, DeliveryMode deliveryMode, int priority, long timeToLive)
        {
            lock (m_session.QueueManager)
            {
                QueueManager.CheckOpen(m_closed || m_session.IsClosed, "producer");
                Message sent = (Message)message;
                sent.JMSMessageID = "ID:" + Guid.NewGuid().ToString("N") + Interlocked.Increment(ref s_sentCount).ToString("x16");
                sent.JMSDeliveryMode = deliveryMode;
                sent.JMSPriority = priority;
                sent.m_expiry = timeToLive > 0 ? DateTime.UtcNow.AddMilliseconds(timeToLive) : DateTime.MaxValue;
                m_session.Sent(m_queueName, sent.Copy());
            }
        }

        public void Close()
        {
            m_closed = true;
        }

        public void Dispose()
        {
            Close();
        }
    }

    internal class Consumer : IMessageConsumer
    {
        private readonly Session m_session;
        private readonly string m_queueName;
        private readonly Selector m_selector;
        private MessageListener m_listener;
        private bool m_listening;
        private bool m_closed;

        internal Consumer(Session session, string queueName, Selector selector)
        {
            m_session = session;
            m_queueName = queueName;
            m_selector = selector;
        }

        private QueueManager QueueManager
        {
            get { return m_session.QueueManager; }
        }

        private bool IsClosed
        {
            get { return m_closed || m_session.IsClosed; }
        }

        /// <summary>
        /// Once set, each matching message goes to the listener on a background thread while the
        /// connection is started, until it is set to null or the consumer closes.
        /// </summary>
        public MessageListener MessageListener
        {
            get { return m_listener; }
            set
            {
                lock (QueueManager)
                {
                    QueueManager.CheckOpen(IsClosed, "consumer");
                    m_listener = value;
                    if (value != null && !m_listening)
                    {
                        m_listening = true;
                        new Thread(Listen) { IsBackground = true }.Start();
                    }
                    Monitor.PulseAll(QueueManager);
                }
            }
        }

        public IMessage Receive(long timeout)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeout);
            lock (QueueManager)
            {
                while (true)
                {
                    QueueManager.CheckOpen(IsClosed, "consumer");
                    IMessage message = Take();
                    if (message != null) return message;
                    if (timeout == 0)
                    {
                        Monitor.Wait(QueueManager);
                        continue;
                    }
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return null;
                    Monitor.Wait(QueueManager, left);
                }
            }
        }

        public IMessage ReceiveNoWait()
        {
            lock (QueueManager)
            {
                QueueManager.CheckOpen(IsClosed, "consumer");
                return Take();
            }
        }

        public void Close()
        {
            lock (QueueManager)
            {
                m_closed = true;
                Monitor.PulseAll(QueueManager);
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The caller holds the queue manager's lock.
        /// </summary>
        private IMessage Take()
        {
            Message message = QueueManager.Take(m_queueName, m_selector);
            if (message == null) return null;
            m_session.Received(m_queueName, message);
            return message.Copy();
        }

        private void Listen()
        {
            while (true)
            {
                MessageListener listener;
                IMessage message = null;
                lock (QueueManager)
                {
                    while (!IsClosed && m_listener != null && (!m_session.m_connection.m_started || (message = Take()) == null))
                    {
                        Monitor.Wait(QueueManager);
                    }
                    if (message == null)
                    {
                        m_listening = false;
                        return;
                    }
                    listener = m_listener;
                }
                try
                {
                    listener(message);
                }
                catch (Exception e)
                {
                    m_session.m_connection.OnException(e);
                }
            }
        }
    }
}
