/*
 * Holds the settings for an IBM MQ connection made through the XMS .NET client: host, queue
 * manager, channel, port, destination and reply queues, timeout, credentials, SSL options,
 * connection mode and a trace flag. The public constructors fill only the addressing fields, and
 * everything else is set afterwards through the read/write properties. No value is validated or
 * normalised; each setter stores exactly what it is given. ToString turns the whole state into one
 * comma-separated line, masking the password and naming the connection mode.
 */
using System;

namespace TalneNo
{
    public class PelvomexWmqConnectionInfo : IPelvomexWmqConnectionInfo
    {
        // variables  
        private string m_hostName;
        private string m_queueManagerName;
        private string m_channelName;
        private int m_portNumber;
        private string m_destQueue;
        private string m_replyToQueue;
        /// <summary>
        /// Stays 0 unless the seven-argument constructor or the TimeOut setter assigns it.
        /// </summary>
        private long m_timeOut;
        private string m_userId;
        private string m_password;
        private string m_sslCipherSpec;
        private string m_sslKeyRepository;
        private string m_sslCipherSuite;
        private string m_sslPeerName;
        /// <summary>
        /// Starts false; only enableTrace and disableTrace change it, and isTraceEnabled reports
        /// it.
        /// </summary>
        private bool trace;

        /// <summary>
        /// Neither constructor touches this field, so every instance starts in unmanaged client
        /// mode until ConnectionMode is set.
        /// </summary>
        private int m_connectionMode = IBM.XMS.XMSC.WMQ_CM_CLIENT_UNMANAGED;  // 5

        // constructors
        public PelvomexWmqConnectionInfo(string HostName, string QueueManagerName, string ChannelName, int PortNumber, string DestinationQueue)
        {
            // The five-argument form leaves the reply queue, credentials and SSL fields null and
            // the timeout at 0.
            m_hostName = HostName;
            m_queueManagerName = QueueManagerName;
            m_channelName = ChannelName;
            m_portNumber = PortNumber;
            m_destQueue = DestinationQueue;
        }

        public PelvomexWmqConnectionInfo(string HostName, string QueueManagerName, string ChannelName, int PortNumber, string DestinationQueue, string ReplyToQueue, long TimeOut)
        {
            // Same as the shorter constructor, but it also sets the reply queue and the timeout.
            m_hostName = HostName;
            m_queueManagerName = QueueManagerName;
            m_channelName = ChannelName;
            m_portNumber = PortNumber;
            m_destQueue = DestinationQueue;
            m_replyToQueue = ReplyToQueue;
            m_timeOut = TimeOut;
        }

        // This constructor purposely declared private so that the data can be properly initialized.
        private PelvomexWmqConnectionInfo()
        {
        }

        // properties
        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        public string QueueManagerName
        {
            get { return m_queueManagerName; }
            set { m_queueManagerName = value; }
        }

        public string ChannelName
        {
            get { return m_channelName; }
            set { m_channelName = value; }
        }

        public int PortNumber
        {
            get { return m_portNumber; }
            set { m_portNumber = value; }
        }

        public string DestinationQueue
        {
            get { return m_destQueue; }
            set { m_destQueue = value; }
        }

        public string ReplyToQueueName
        {
            get { return m_replyToQueue; }
            set { m_replyToQueue = value; }
        }

        public long TimeOut
        {
            get { return m_timeOut; }
            set { m_timeOut = value; }
        }

        public int ConnectionMode
        {
            get { return m_connectionMode; }
            // Any int is accepted here, but ToString names only the three XMS mode constants it
            // checks.
            set { m_connectionMode = value; }
        }

        public string UserId
        {
            get { return m_userId; }
            set { m_userId = value; }
        }

        public string Password
        {
            get { return m_password; }
            // Kept as a plain string and handed back unchanged by the getter.
            set { m_password = value; }
        }

        public string SslCipherSpec
        {
            get { return m_sslCipherSpec; }
            set { m_sslCipherSpec = value; }
        }

        public string SslKeyRepository
        {
            get { return m_sslKeyRepository; }
            set { m_sslKeyRepository = value; }
        }

        public string SslCipherSuite
        {
            get { return m_sslCipherSuite; }
            set { m_sslCipherSuite = value; }
        }

        public string SslPeerName
        {
            get { return m_sslPeerName; }
            set { m_sslPeerName = value; }
        }

        public void enableTrace()
        {
            trace = true;
        }

        public void disableTrace()
        {
            trace = false;
        }

        public bool isTraceEnabled()
        {
            return trace;
        }

        // Returns the string representation of the object
        public override string ToString()
        {

            // Null string properties concatenate as empty text, so an unset reply queue prints as
            // "ReplyToQueueName=".
            String returnStr = "HostName=" + HostName;
            returnStr += ", QueueManagerName=" + QueueManagerName;
            returnStr += ", ChannelName=" + ChannelName;
            returnStr += ", PortNumber=" + PortNumber;
            returnStr += ", DestinationQueue=" + DestinationQueue;
            returnStr += ", ReplyToQueueName=" + ReplyToQueueName;
            returnStr += ", TimeOut=" + TimeOut;
            returnStr += ", UserId=" + UserId;
            // The literal is appended even when no password has been set, so the output never
            // shows whether one exists.
            returnStr += ", Password=**** (not printed)";
            // Starts empty so that a mode matching none of the three constants prints as
            // "ConnectionMode=" with nothing after it.
            String tempConnMode = "";
            if (ConnectionMode == IBM.XMS.XMSC.WMQ_CM_CLIENT_UNMANAGED)
            {
                tempConnMode = "XMSC.WMQ_CM_CLIENT_UNMANAGED";
            }
            else if (ConnectionMode == IBM.XMS.XMSC.WMQ_CM_CLIENT)
            {
                tempConnMode = "XMSC.WMQ_CM_CLIENT";
            }
            else if (ConnectionMode == IBM.XMS.XMSC.WMQ_CM_BINDINGS)
            {
                tempConnMode = "XMSC.WMQ_CM_BINDINGS";
            }
            returnStr += ", ConnectionMode=" + tempConnMode;
            returnStr += ", SslCipherSpec=" + SslCipherSpec;
            returnStr += ", SslKeyRepository=" + SslKeyRepository;
            returnStr += ", SslCipherSuite=" + SslCipherSuite;
            returnStr += ", SslPeerName=" + SslPeerName;
            return returnStr;
        }
    }
}
