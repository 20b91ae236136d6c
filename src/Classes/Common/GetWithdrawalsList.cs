/*
 * Maps a withdrawals reply into a numeric status and a list of withdrawal records.
 * WithdrawalsDataObject is declared alongside as a top-level class in the same namespace.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DeepSoundClient.Classes.Common
{
    public class GetWithdrawalsList
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public long Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<WithdrawalsDataObject> Data { get; set; }
    }

    /// <summary>
    /// Every field, the amount and ids included, is kept as a string, so any arithmetic or
    /// comparison on Amount needs an explicit parse.
    /// </summary>
    public class WithdrawalsDataObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("amount", NullValueHandling = NullValueHandling.Ignore)]
        public string Amount { get; set; }

        [JsonProperty("currency", NullValueHandling = NullValueHandling.Ignore)]
        public string Currency { get; set; }

        [JsonProperty("requested", NullValueHandling = NullValueHandling.Ignore)]
        public string Requested { get; set; }

        /// <summary>
        /// This Status belongs to one withdrawal record and is separate from the long Status of the
        /// whole reply.
        /// </summary>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    }
}
