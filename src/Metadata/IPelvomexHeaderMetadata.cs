/*
 * Describes the header metadata passed to the writer and request/reply senders. It holds sender,
 * type and exchange-pattern strings, a read-only version and send time, and a Hashtable of
 * application-defined pairs.
 */
using System.Collections;

namespace TalneNo.Metadata
{
	public interface IPelvomexHeaderMetadata
	{
		#region 

		string SenderId { get; set; }
		string MsgType { get; set; }
		string MsgTypeVersion { get; set; }
		string MsgExchangePattern { get; set; }
		/// <summary>
		/// HeaderVersion, FormattedSendTime and AppDefinedMetadata have no setter, so application
		/// pairs are added through AddApplicationMetadata or the returned Hashtable.
		/// </summary>
		string HeaderVersion { get; }
		string FormattedSendTime { get; }
		Hashtable AppDefinedMetadata { get; }
        #endregion

        #region 

        void AddApplicationMetadata(string Key, string Value);
        #endregion
    }
}
