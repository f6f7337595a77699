/*
 * Holds a subscription outcome: a code plus a lowercase or raw message set by MailChimp.
 */
using MiniJSON;

namespace Evdarel.Integrations
{
	public class MailChimpResponse
	{

		public MailChimpResponse()
		{
		// No parameter constructor
		}

		public enum ResponseCode
		{
			OK = 0,
			AlreadySubscribed = 100,
			ServerError = 101
		}

		public ResponseCode Code { get; set; }
		public string Message { get; set; }
	}
}
