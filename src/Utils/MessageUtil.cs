using System;

namespace TalneNo.Utils
{
	/// <summary>
	/// Summary description for MessageUtil.
	/// </summary>
	public class MessageUtil
	{
		private MessageUtil()
		{
		}

		public static string GenerateMsgGroupId()
		{
			// The "N" format gives 32 hex digits, padded to 48, so every ID has 51 characters.
			return "ID:" + Guid.NewGuid().ToString("N").PadRight(48, '0');
		}
	}
}
