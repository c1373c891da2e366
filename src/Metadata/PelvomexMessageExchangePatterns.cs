/*
 * Names three message exchange patterns as string constants, which suit
 * PelvomexHeaderMetadata.MsgExchangePattern since it accepts any string.
 */
namespace TalneNo.Metadata
{
	/// <summary>
	/// Summary description for PelvomexMessageExchangePatterns.
	/// </summary>
	public class PelvomexMessageExchangePatterns
	{
		public const string REQUEST_REPLY = "RequestReply";
		public const string FIRE_AND_FORGET = "FireAndForget";
		public const string PUBLISH_SUBSCRIBE = "PublishSubscribe";

		public PelvomexMessageExchangePatterns()
		{
		}
	}
}
