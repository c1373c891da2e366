/*
 * Holds the header values for one message. The constructor sets the sender id, message type and
 * type version. The exchange pattern is optional, the header version is fixed, and the send time
 * is formatted each time it is read. Callers can add extra key/value pairs to a table. The public
 * tag constants are not referenced inside this class.
 */
using System;
using System.Collections;

namespace TalneNo.Metadata
{
	/// <summary>
	/// Summary description for PelvomexHeaderMetadata.
	/// </summary>
	public class PelvomexHeaderMetadata : IPelvomexHeaderMetadata
	{
		public const string PELVOMEX_SENDER_ID_TAG = "PELVOMEXSenderId";
		public const string PELVOMEX_MSG_TYPE_TAG = "PELVOMEXMsgType";
		public const string PELVOMEX_MSG_TYPE_VERSION = "PELVOMEXMsgTypeVersion";
		public const string PELVOMEX_MESSAGE_EXCHANGE_PATTERN_TAG = "PELVOMEXMessageExchangePattern";
		public const string PELVOMEX_HEADER_VERSION_TAG = "PELVOMEXHeaderVersion";
		private const string m_headerVersion = "1.0.0";
		public const string PELVOMEX_SEND_TIME_TAG = "PELVOMEXSendTime";
		/// <summary>
		/// Gives millisecond precision on a 24-hour clock, and invariant culture keeps the
		/// separators the same on every locale.
		/// </summary>
		private const string dateTimePattern = "yyyy-MM-dd HH:mm:ss.fff";
		private string m_senderId;
		private string m_msgType;
		private string m_msgTypeVersion;
		private string m_msgExchangePattern;
		/// <summary>
		/// AppDefinedMetadata returns this same instance, so callers can change its contents
		/// directly.
		/// </summary>
		private Hashtable m_appDefinedMetadata = new Hashtable();

		private PelvomexHeaderMetadata() {}

		public PelvomexHeaderMetadata(string SenderId, string MsgType, string MsgTypeVersion)
		{
			// The setters store values as given, and null is not checked.
			this.SenderId = SenderId;
			this.MsgType = MsgType;
			this.MsgTypeVersion = MsgTypeVersion;
		}

		public string SenderId
		{
			get { return m_senderId; }
			set {m_senderId = value;}
		}
		public string MsgType
		{
			get { return m_msgType; }
			set { m_msgType = value; }
		}

		public string MsgTypeVersion
		{
			get { return m_msgTypeVersion; }
			set { m_msgTypeVersion = value; }
		}

		/// <summary>
		/// The constructor does not set this, so it stays null until assigned.
		/// </summary>
		public string MsgExchangePattern
		{
			get { return m_msgExchangePattern; }
			set { m_msgExchangePattern = value; }
		}

		public string HeaderVersion
		{
			get { return m_headerVersion; }
		}

		public string FormattedSendTime
		{
			get
			{
				// Read anew on each access in local time, so two reads can differ.
				return DateTime.Now.ToString(dateTimePattern, System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		public void AddApplicationMetadata(string Key, string Value)
		{
			// Hashtable.Add throws on a duplicate or null key.
			m_appDefinedMetadata.Add(Key, Value);
		}

		public Hashtable AppDefinedMetadata
		{
			get { return m_appDefinedMetadata; }
		}
	}
}
