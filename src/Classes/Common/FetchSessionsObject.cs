/*
 * Holds a sessions reply: a status string and a list of session records, each field mapped from a
 * snake_case JSON key by Newtonsoft.Json. Every property uses NullValueHandling.Ignore, so a JSON
 * null is skipped instead of assigned: Id and UserId stay 0 and the strings stay null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
	public class FetchSessionsObject
    {
		[JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
		public string Status { get; set; }

		[JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
		public List<SessionsDataObject> Data { get; set; }
		 
		/// <summary>
		/// One entry of the data array. Time is kept as a raw string, so turning it into a date is
		/// left to whoever reads this object.
		/// </summary>
		public class SessionsDataObject
		{
            [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
            public long Id { get; set; }

            [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
            public long UserId { get; set; }

            [JsonProperty("session_id", NullValueHandling = NullValueHandling.Ignore)]
            public string SessionId { get; set; }

            [JsonProperty("platform", NullValueHandling = NullValueHandling.Ignore)]
            public string Platform { get; set; }

            [JsonProperty("platform_details", NullValueHandling = NullValueHandling.Ignore)]
            public string PlatformDetails { get; set; }

            [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
            public string Time { get; set; }

            [JsonProperty("browser", NullValueHandling = NullValueHandling.Ignore)]
            public string Browser { get; set; }

            [JsonProperty("ip_address", NullValueHandling = NullValueHandling.Ignore)]
            public string IpAddress { get; set; }
        } 
    }
}
