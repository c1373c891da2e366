/*
 * Defines a request/reply exchange. Each call sends a text or byte payload, optionally with header
 * metadata, and returns a string or byte array matching the payload type. Transaction enlistment
 * and disposal come from the base contract.
 */
using System;
using System.Transactions;
using TalneNo.Base;
using TalneNo.Metadata;

namespace TalneNo
{
    public interface IPelvomexWmqRequestReply : IPelvomexBaseWmq, IEnlistmentNotification, IDisposable
    {
        string RequestTextMessage(string Message);

        /// <summary>
        /// The Obsolete Request overloads take the same arguments as the matching
        /// RequestTextMessage overloads.
        /// </summary>
        [Obsolete("You should use public string RequestTextMessage(string Message) instead")]
        string Request(string Message);

        string RequestTextMessage(string Message, IPelvomexHeaderMetadata Metadata);

        [Obsolete("You should use public string RequestTextMessage(string Message, IPelvomexHeaderMetadata Metadata) instead")]
        string Request(string Message, IPelvomexHeaderMetadata Metadata);

        byte[] RequestByteMessage(byte[] Message);

        byte[] RequestByteMessage(byte[] Message, IPelvomexHeaderMetadata Metadata);

        #region IDisposable Methods

        void Dispose();

        #endregion
    }
}
