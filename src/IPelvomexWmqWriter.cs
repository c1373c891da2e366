/*
 * Defines how messages are put on a queue. A caller can send text or byte payloads, or prebuilt
 * XMS messages, with an optional correlation ID or header metadata. Grouped byte messages are sent
 * either one part per call, with a caller-supplied group ID and sequence number, or from a byte
 * array or file with only a maximum part size given.
 */
using System;
using System.Transactions;
using TalneNo.Base;
using TalneNo.Metadata;
using IBM.XMS;

namespace TalneNo
{
    public interface IPelvomexWmqWriter : IPelvomexBaseWmq, IEnlistmentNotification, IDisposable
    {
        #region text messages

        string SendTextMessage(string Message);

        /// <summary>
        /// Overloads taking ITextMessage or IBytesMessage accept an already built XMS message
        /// instead of a raw payload.
        /// </summary>
        string SendTextMessage(ITextMessage TextMessage);

        string SendTextMessage(string Message, string CorrelationId);
        
        string SendTextMessage(string Message, IPelvomexHeaderMetadata Metadata);

        string SendTextMessage(ITextMessage TextMessage, IPelvomexHeaderMetadata Metadata);
        
        /// <summary>
        /// This returns void, unlike the other text senders, and takes the partner, sender tag and
        /// delimiter as separate strings.
        /// </summary>
        void SendTextMessageToVcomGateway(string Message,
                                          string VcomPartner, string VcomSendertag, string VCOMDelimiter);
        #endregion

        #region byte messages

        string SendByteMessage(byte[] Message);

        string SendByteMessage(IBytesMessage BytesMessage);
        
        string SendByteMessage(byte[] Message, string CorrelationId);

        string SendByteMessage(byte[] Message, IPelvomexHeaderMetadata Metadata);

        string SendByteMessage(IBytesMessage BytesMessage, IPelvomexHeaderMetadata Metadata);

        /// <summary>
        /// Each call carries one part, identified by MsgGroupId, MsgSequenceNo and IsLastMsg, so
        /// the caller must track the group and sequence across calls.
        /// </summary>
        string SendGroupedByteMessage(byte[] Message,
                                      string MsgGroupId,
                                      int MsgSequenceNo, bool IsLastMsg);

        string SendGroupedByteMessage(byte[] Message,
                                        string MsgGroupId, 
                                        int MsgSequenceNo, bool IsLastMsg,
                                        IPelvomexHeaderMetadata Metadata);

        /// <summary>
        /// This is the only grouped overload that takes both a CorrelationId and the caller-driven
        /// group fields.
        /// </summary>
        string SendGroupedByteMessage(byte[] Message,
                                        string CorrelationId,
                                        string MsgGroupId,
                                        int MsgSequenceNo, bool IsLastMsg,
                                        IPelvomexHeaderMetadata Metadata);

        /// <summary>
        /// These overloads take no group ID or sequence number, only MaxNoBytesPerMsg, and return
        /// void, so nothing identifying the sent parts comes back to the caller.
        /// </summary>
        void SendGroupedByteMessage(byte[] Message, int MaxNoBytesPerMsg);

        void SendGroupedByteMessage(byte[] Message, int MaxNoBytesPerMsg,
                                    IPelvomexHeaderMetadata Metadata);

        /// <summary>
        /// These take a FilePath in place of a byte array, and one of them also accepts a
        /// CorrelationId.
        /// </summary>
        void SendGroupedByteMessage(string FilePath, int MaxNoBytesPerMsg);

        void SendGroupedByteMessage(string FilePath, int MaxNoBytesPerMsg,
                                    IPelvomexHeaderMetadata Metadata);
        void SendGroupedByteMessage(string FilePath, int MaxNoBytesPerMsg,
                                    string CorrelationId, IPelvomexHeaderMetadata Metadata);

        #endregion

        /// <summary>
        /// This is a write-only property: it can be set but never read back through this interface.
        /// </summary>
        string CorrelationID { set; }

        void Dispose();
    }
}
