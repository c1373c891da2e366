/*
 * Describes the settings needed to reach a queue manager: host, port, channel, queue names,
 * credentials, timeout, connection mode and SSL options. It also has switches for tracing and a
 * string form.
 */
namespace TalneNo
{
    public interface IPelvomexWmqConnectionInfo
    {
        #region connection properties

        string HostName { get; set; }

        string QueueManagerName { get; set; }

        string ChannelName { get; set; }
        
        int PortNumber { get; set; }

        string DestinationQueue { get; set; }
        
        string ReplyToQueueName { get; set; }
        
        long TimeOut { get; set; }
        
        int ConnectionMode { get; set; }
        
        string UserId { get; set; }
        
        string Password { get; set; }
        
        string SslCipherSpec { get; set; }
        
        string SslKeyRepository { get; set; }
        
        string SslCipherSuite { get; set; }
        
        string SslPeerName { get; set; }
        #endregion

        #region functions

        void enableTrace();

        void disableTrace();

        bool isTraceEnabled();

        /// <summary>
        /// Every object already inherits ToString, so this member adds no obligation beyond what
        /// object provides.
        /// </summary>
        string ToString();
        #endregion
    }
}
