// Stand-in for an IBM MQ queue manager and the XMS connection to it: queue managers live in process
// memory, found by name and made on first use, and so are their queues. One lock per queue
// manager guards its queues and everything that its connections, sessions and consumers hold.
using System;
using System.Collections.Generic;
using System.Threading;

namespace IBM.XMS
{
    internal class QueueManager
    {
        private static readonly Dictionary<string, QueueManager> s_queueManagers = new Dictionary<string, QueueManager>();

        private readonly Dictionary<string, List<Message>> m_queues = new Dictionary<string, List<Message>>();

        internal static QueueManager Get(string name)
        {
            lock (s_queueManagers)
            {
                QueueManager queueManager;
                if (!s_queueManagers.TryGetValue(name ?? "", out queueManager))
                {
                    queueManager = new QueueManager();
                    s_queueManagers[name ?? ""] = queueManager;
                }
                return queueManager;
            }
        }

        /// <summary>
        /// The caller holds this queue manager's lock.
        /// </summary>
        internal List<Message> Queue(string name)
        {
            List<Message> queue;
            if (!m_queues.TryGetValue(name, out queue))
            {
                queue = new List<Message>();
                m_queues[name] = queue;
            }
            return queue;
        }

        /// <summary>
        /// Removes and returns the oldest message that matches, dropping expired ones; the caller
        /// holds this queue manager's lock.
        /// </summary>
        internal Message Take(string queueName, Selector selector)
        {
            List<Message> queue = Queue(queueName);
            DateTime now = DateTime.UtcNow;
            queue.RemoveAll(message => message.m_expiry <= now);
            int index = queue.FindIndex(message => selector == null || selector.Matches(message));
            if (index < 0) return null;
            Message found = queue[index];
            queue.RemoveAt(index);
            return found;
        }

        internal static void CheckOpen(bool closed, string what)
        {
            if (closed) throw new XMSException("The " + what + " is closed");
        }
    }

    internal class ConnectionFactory : PropertyContext, IConnectionFactory
    {
        public IConnection CreateConnection()
        {
            return new Connection(new Dictionary<string, object>(m_properties));
        }
    }

    internal class Connection : PropertyContext, IConnection
    {
        internal readonly QueueManager m_queueManager;
        private readonly List<Session> m_sessions = new List<Session>();
        internal bool m_started;
        internal bool m_closed;

        internal Connection(Dictionary<string, object> properties)
        {
            m_properties = properties;
            m_queueManager = QueueManager.Get(GetStringProperty(XMSC.WMQ_QUEUE_MANAGER));
        }

        public ExceptionListener ExceptionListener { get; set; }

        public ISession CreateSession(bool transacted, AcknowledgeMode acknowledgeMode)
        {
            lock (m_queueManager)
            {
                QueueManager.CheckOpen(m_closed, "connection");
                Session session = new Session(this, transacted);
                m_sessions.Add(session);
                return session;
            }
        }

        public void Start()
        {
            lock (m_queueManager)
            {
                QueueManager.CheckOpen(m_closed, "connection");
                m_started = true;
                Monitor.PulseAll(m_queueManager);
            }
        }

        /// <summary>
        /// Closes its sessions, so what they hold uncommitted is rolled back.
        /// </summary>
        public void Close()
        {
            lock (m_queueManager)
            {
                foreach (Session session in m_sessions) session.Close();
                m_closed = true;
            }
        }

        /// <summary>
        /// Tells the exception listener, if there is one, of a failure in asynchronous delivery.
        /// </summary>
        internal void OnException(Exception exception)
        {
            ExceptionListener listener = ExceptionListener;
            if (listener != null) listener(new XMSException("Asynchronous delivery failed", exception));
        }
    }
}
