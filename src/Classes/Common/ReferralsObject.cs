/*
 * Referrals response: an int "status" and a list of users under "data", left null when that key is
 * missing or null.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
    public class ReferralsObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Data { get; set; }
    }
}
