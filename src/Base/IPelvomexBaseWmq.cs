/*
 * Declares the common contract for the XMS-based queue clients: access to the underlying XMS
 * session, closing the connection, and message expiry, delivery mode and priority. Through
 * IEnlistmentNotification, an implementer can also be enlisted in a System.Transactions
 * transaction.
 */
using System;
using System.Transactions;

using IBM.XMS;

namespace TalneNo.Base
{
    public interface IPelvomexBaseWmq : IEnlistmentNotification, IDisposable
    {
        #region IDisposable Methods
        void Dispose();
        #endregion

        #region Base functions

        ISession GetXmsSession();

        void CloseConnection();

        void SetTimeToLive(long jmsExpiration);

        long TimeToLive { get; set; }

        DeliveryMode DeliveryMode { get; set; }

        int Priority { get; set; }
        #endregion

        #region Deprecated stuff

        /// <summary>
        /// Marked Obsolete, so every use compiles with a warning that points callers to TimeToLive.
        /// </summary>
        [Obsolete("You should use public long TimeToLive instead")]
        long ExpirationTime { get; set; }
        #endregion
    }
}
