/*
 * Holds the options payload read from a JSON response, mapping each JSON key to a C# property
 * through Newtonsoft.Json attributes. OptionsObject is the envelope: an integer Status and a
 * nested Data object that carries every setting. In Data, most values are strings, a set of costs,
 * limits and switches are long?, two category maps are string-to-string dictionaries, and
 * ImageQuality is a plain int with no key mapping. Nothing here parses or validates a value after
 * reading, so each caller reads the raw value itself and must cope with null for any key the
 * response leaves out.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DeepSoundClient.Classes.Common
{
    /// <summary>
    /// Outer envelope of the response. It has no constructor and no logic, so a fresh instance has
    /// Status 0 and DataOptions null until a deserializer or caller fills them.
    /// </summary>
    public class OptionsObject
    {
        /// <summary>
        /// Status is a non-nullable int, so NullValueHandling.Ignore has a real effect here. A JSON
        /// null, or a missing "status" key, leaves the property at 0 instead of failing the read. A
        /// caller therefore cannot tell "status": 0 apart from a response that sent no status at
        /// all.
        /// </summary>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// DataOptions stays null when "data" is absent or null, because Ignore skips the
        /// assignment and a class reference defaults to null. Any code that reads a setting must
        /// check DataOptions first, or it will throw a NullReferenceException on a response that
        /// carries only a status.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public Data DataOptions { get; set; }


        /// <summary>
        /// Flat bag of settings with one property per JSON key and no behaviour of its own. With
        /// Newtonsoft.Json, a JSON number read into one of the string properties is stored as its
        /// text, so 1 becomes "1". A JSON object or array read into a string property makes
        /// deserialization throw, and so does non-numeric text read into one of the long?
        /// properties. One bad field therefore fails the whole payload, not just that field.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// Each string property here follows one rule: if the key is missing or null it stays
            /// null, and if the object is serialized again that null property is left out. A caller
            /// comparing with == "1" gets the same result whether the server sent the number 1 or
            /// the string "1". Both end up as the text "1".
            /// </summary>
            [JsonProperty("theme", NullValueHandling = NullValueHandling.Ignore)]
            public string Theme { get; set; }

            /// <summary>
            /// Kept as a single string exactly as received. This class does no splitting, trimming
            /// or case folding, so any list structure inside it has to be handled by the reader.
            /// </summary>
            [JsonProperty("censored_words", NullValueHandling = NullValueHandling.Ignore)]
            public string CensoredWords { get; set; }

            /// <summary>
            /// Title, Name, Keyword, Email and Description are independent strings. None of them
            /// has a default, so displaying them needs a null check or a fallback value.
            /// </summary>
            [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
            public string Title { get; set; }

            [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
            public string Name { get; set; }

            [JsonProperty("keyword", NullValueHandling = NullValueHandling.Ignore)]
            public string Keyword { get; set; }

            [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
            public string Email { get; set; }

            [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
            public string Description { get; set; }

            /// <summary>
            /// Validation and Recaptcha are stored as text even where their values are numeric. A
            /// test such as Validation == "1" works for a JSON 1 or "1", but a test against 1 as a
            /// number will not compile against this type without parsing first.
            /// </summary>
            [JsonProperty("validation", NullValueHandling = NullValueHandling.Ignore)]
            public string Validation { get; set; }

            [JsonProperty("recaptcha", NullValueHandling = NullValueHandling.Ignore)]
            public string Recaptcha { get; set; }

            /// <summary>
            /// Paired with Recaptcha, but nothing here links the two. RecaptchaKey can be non-null
            /// while Recaptcha is null, and the reverse is also possible.
            /// </summary>
            [JsonProperty("recaptcha_key", NullValueHandling = NullValueHandling.Ignore)]
            public string RecaptchaKey { get; set; }

            /// <summary>
            /// Language is raw text. It is not checked against any list of supported languages
            /// before use.
            /// </summary>
            [JsonProperty("language", NullValueHandling = NullValueHandling.Ignore)]
            public string Language { get; set; }

            /// <summary>
            /// The paired ID and key properties from here on are separate nullable strings. Either
            /// one of a pair can arrive without the other, so code that needs both should check
            /// both.
            /// </summary>
            [JsonProperty("google_app_ID", NullValueHandling = NullValueHandling.Ignore)]
            public string GoogleAppId { get; set; }

            [JsonProperty("google_app_key", NullValueHandling = NullValueHandling.Ignore)]
            public string GoogleAppKey { get; set; }

            [JsonProperty("facebook_app_ID", NullValueHandling = NullValueHandling.Ignore)]
            public string FacebookAppId { get; set; }

            [JsonProperty("facebook_app_key", NullValueHandling = NullValueHandling.Ignore)]
            public string FacebookAppKey { get; set; }

            [JsonProperty("twitter_app_ID", NullValueHandling = NullValueHandling.Ignore)]
            public string TwitterAppId { get; set; }

            [JsonProperty("twitter_app_key", NullValueHandling = NullValueHandling.Ignore)]
            public string TwitterAppKey { get; set; }

            /// <summary>
            /// SmtpOrMail and the Smtp* group below are all strings, SmtpPort included. Using the
            /// port as a number needs parsing: int.Parse("587") gives 587. A null or empty port
            /// makes int.Parse throw, whereas int.TryParse returns false.
            /// </summary>
            [JsonProperty("smtp_or_mail", NullValueHandling = NullValueHandling.Ignore)]
            public string SmtpOrMail { get; set; }

            [JsonProperty("smtp_host", NullValueHandling = NullValueHandling.Ignore)]
            public string SmtpHost { get; set; }

            [JsonProperty("smtp_username", NullValueHandling = NullValueHandling.Ignore)]
            public string SmtpUsername { get; set; }

            /// <summary>
            /// SmtpPassword is held as plain text in this object and is written back out as-is if
            /// the object is serialized. Only a null value is omitted on output.
            /// </summary>
            [JsonProperty("smtp_password", NullValueHandling = NullValueHandling.Ignore)]
            public string SmtpPassword { get; set; }

            [JsonProperty("smtp_encryption", NullValueHandling = NullValueHandling.Ignore)]
            public string SmtpEncryption { get; set; }

            /// <summary>
            /// SmtpPort is a string even though the other numeric-looking settings further down are
            /// long?. A JSON number 587 arrives here as "587".
            /// </summary>
            [JsonProperty("smtp_port", NullValueHandling = NullValueHandling.Ignore)]
            public string SmtpPort { get; set; }

            /// <summary>
            /// DeleteAccount and UserRegistration are strings, so any on/off meaning they carry has
            /// to be read by text comparison in the caller.
            /// </summary>
            [JsonProperty("delete_account", NullValueHandling = NullValueHandling.Ignore)]
            public string DeleteAccount { get; set; }

            /// <summary>
            /// LastAdminCollection, LastCreatedSitemap and LastBackup are kept as text with no date
            /// or number parsing. Any ordering or age check must parse them first.
            /// </summary>
            [JsonProperty("last_admin_collection", NullValueHandling = NullValueHandling.Ignore)]
            public string LastAdminCollection { get; set; }

            /// <summary>
            /// UserStatics and AudioStatics must arrive as a JSON string or scalar. If the server
            /// sends them as a JSON object or array, the whole read fails, because the target type
            /// is string.
            /// </summary>
            [JsonProperty("user_statics", NullValueHandling = NullValueHandling.Ignore)]
            public string UserStatics { get; set; }

            [JsonProperty("audio_statics", NullValueHandling = NullValueHandling.Ignore)]
            public string AudioStatics { get; set; }

            [JsonProperty("user_registration", NullValueHandling = NullValueHandling.Ignore)]
            public string UserRegistration { get; set; }

            [JsonProperty("verification_badge", NullValueHandling = NullValueHandling.Ignore)]
            public string VerificationBadge { get; set; }

            /// <summary>
            /// The login switches are separate strings with no shared enum. Each is compared on its
            /// own by whoever reads it.
            /// </summary>
            [JsonProperty("fb_login", NullValueHandling = NullValueHandling.Ignore)]
            public string FbLogin { get; set; }

            [JsonProperty("tw_login", NullValueHandling = NullValueHandling.Ignore)]
            public string TwLogin { get; set; }

            [JsonProperty("plus_login", NullValueHandling = NullValueHandling.Ignore)]
            public string PlusLogin { get; set; }

            /// <summary>
            /// This group of four keys and one image field is mapped one-to-one, with the JSON key
            /// spelled in lower snake case. Its properties have no dependency on the social keys
            /// above.
            /// </summary>
            [JsonProperty("wowonder_app_ID", NullValueHandling = NullValueHandling.Ignore)]
            public string WowonderAppId { get; set; }

            [JsonProperty("wowonder_app_key", NullValueHandling = NullValueHandling.Ignore)]
            public string WowonderAppKey { get; set; }

            [JsonProperty("wowonder_domain_uri", NullValueHandling = NullValueHandling.Ignore)]
            public string WowonderDomainUri { get; set; }

            [JsonProperty("wowonder_login", NullValueHandling = NullValueHandling.Ignore)]
            public string WowonderLogin { get; set; }

            [JsonProperty("wowonder_img", NullValueHandling = NullValueHandling.Ignore)]
            public string WowonderImg { get; set; }

            [JsonProperty("google", NullValueHandling = NullValueHandling.Ignore)]
            public string Google { get; set; }

            [JsonProperty("last_created_sitemap", NullValueHandling = NullValueHandling.Ignore)]
            public string LastCreatedSitemap { get; set; }

            /// <summary>
            /// IsOk is a string, not a bool. A JSON true or false here is stored as text, so a bool
            /// test needs parsing in the caller.
            /// </summary>
            [JsonProperty("is_ok", NullValueHandling = NullValueHandling.Ignore)]
            public string IsOk { get; set; }

            /// <summary>
            /// GoPro and the PaypalId, PaypalSecret and PaypalMode group that follows are strings.
            /// The mode is raw text, not an enum, so any mode value the server sends is accepted
            /// unchecked.
            /// </summary>
            [JsonProperty("go_pro", NullValueHandling = NullValueHandling.Ignore)]
            public string GoPro { get; set; }

            [JsonProperty("paypal_id", NullValueHandling = NullValueHandling.Ignore)]
            public string PaypalId { get; set; }

            [JsonProperty("paypal_secret", NullValueHandling = NullValueHandling.Ignore)]
            public string PaypalSecret { get; set; }

            [JsonProperty("paypal_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string PaypalMode { get; set; }

            [JsonProperty("last_backup", NullValueHandling = NullValueHandling.Ignore)]
            public string LastBackup { get; set; }

            /// <summary>
            /// UserAds is a plain string switch; nothing in this class links it to AdVPrice,
            /// PubPrice or AdCPrice.
            /// </summary>
            [JsonProperty("user_ads", NullValueHandling = NullValueHandling.Ignore)]
            public string UserAds { get; set; }

            /// <summary>
            /// MaxUpload, UserMaxUpload and ProUploadLimit are strings, and the unit is not set
            /// here. Compare them only after parsing: as text, string.CompareOrdinal("9", "10") is
            /// positive because "9" sorts after "1", while as numbers 9 is less than 10.
            /// </summary>
            [JsonProperty("max_upload", NullValueHandling = NullValueHandling.Ignore)]
            public string MaxUpload { get; set; }

            /// <summary>
            /// S3Upload switches a storage group whose bucket, keys and Region are separate
            /// strings. Any of them may be null on its own.
            /// </summary>
            [JsonProperty("s3_upload", NullValueHandling = NullValueHandling.Ignore)]
            public string S3Upload { get; set; }

            [JsonProperty("s3_bucket_name", NullValueHandling = NullValueHandling.Ignore)]
            public string S3BucketName { get; set; }

            [JsonProperty("amazone_s3_key", NullValueHandling = NullValueHandling.Ignore)]
            public string AmazoneS3Key { get; set; }

            [JsonProperty("amazone_s3_s_key", NullValueHandling = NullValueHandling.Ignore)]
            public string AmazoneS3SKey { get; set; }

            [JsonProperty("region", NullValueHandling = NullValueHandling.Ignore)]
            public string Region { get; set; }

            [JsonProperty("apps_api_key", NullValueHandling = NullValueHandling.Ignore)]
            public string AppsApiKey { get; set; }

            /// <summary>
            /// FfmpegSystem and FfmpegBinaryFile are both kept as raw strings. The path is not
            /// checked for existence or format here.
            /// </summary>
            [JsonProperty("ffmpeg_system", NullValueHandling = NullValueHandling.Ignore)]
            public string FfmpegSystem { get; set; }

            [JsonProperty("ffmpeg_binary_file", NullValueHandling = NullValueHandling.Ignore)]
            public string FfmpegBinaryFile { get; set; }

            [JsonProperty("user_max_upload", NullValueHandling = NullValueHandling.Ignore)]
            public string UserMaxUpload { get; set; }

            /// <summary>
            /// ConvertSpeed and NightMode are raw text with no fixed set of allowed values in this
            /// class.
            /// </summary>
            [JsonProperty("convert_speed", NullValueHandling = NullValueHandling.Ignore)]
            public string ConvertSpeed { get; set; }

            [JsonProperty("night_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string NightMode { get; set; }

            /// <summary>
            /// The FTP group stores FtpPort as a string, as with SmtpPort. Parse it before use; a
            /// JSON 21 arrives as "21".
            /// </summary>
            [JsonProperty("ftp_host", NullValueHandling = NullValueHandling.Ignore)]
            public string FtpHost { get; set; }

            [JsonProperty("ftp_port", NullValueHandling = NullValueHandling.Ignore)]
            public string FtpPort { get; set; }

            [JsonProperty("ftp_username", NullValueHandling = NullValueHandling.Ignore)]
            public string FtpUsername { get; set; }

            [JsonProperty("ftp_password", NullValueHandling = NullValueHandling.Ignore)]
            public string FtpPassword { get; set; }

            [JsonProperty("ftp_upload", NullValueHandling = NullValueHandling.Ignore)]
            public string FtpUpload { get; set; }

            [JsonProperty("ftp_endpoint", NullValueHandling = NullValueHandling.Ignore)]
            public string FtpEndpoint { get; set; }

            [JsonProperty("ftp_path", NullValueHandling = NullValueHandling.Ignore)]
            public string FtpPath { get; set; }

            /// <summary>
            /// Currency and Commission are strings. Parsing Commission as a decimal should name a
            /// culture: decimal.Parse("2.5", CultureInfo.InvariantCulture) gives 2.5, while a
            /// culture that uses a comma as its decimal separator reads the same text differently.
            /// </summary>
            [JsonProperty("currency", NullValueHandling = NullValueHandling.Ignore)]
            public string Currency { get; set; }

            [JsonProperty("commission", NullValueHandling = NullValueHandling.Ignore)]
            public string Commission { get; set; }

            [JsonProperty("pro_upload_limit", NullValueHandling = NullValueHandling.Ignore)]
            public string ProUploadLimit { get; set; }

            /// <summary>
            /// ProPrice is text. The same culture rule as Commission applies before any arithmetic
            /// or display formatting.
            /// </summary>
            [JsonProperty("pro_price", NullValueHandling = NullValueHandling.Ignore)]
            public string ProPrice { get; set; }

            /// <summary>
            /// ServerKey is carried like any other string. It is included when the object is
            /// serialized unless it is null.
            /// </summary>
            [JsonProperty("server_key", NullValueHandling = NullValueHandling.Ignore)]
            public string ServerKey { get; set; }

            /// <summary>
            /// The three profile URLs are plain strings, not Uri values. Nothing checks that they
            /// are well formed or absolute.
            /// </summary>
            [JsonProperty("facebook_url", NullValueHandling = NullValueHandling.Ignore)]
            public string FacebookUrl { get; set; }

            [JsonProperty("twitter_url", NullValueHandling = NullValueHandling.Ignore)]
            public string TwitterUrl { get; set; }

            [JsonProperty("google_url", NullValueHandling = NullValueHandling.Ignore)]
            public string GoogleUrl { get; set; }

            /// <summary>
            /// CurrencySymbol is independent of Currency. The two are not checked to agree.
            /// </summary>
            [JsonProperty("currency_symbol", NullValueHandling = NullValueHandling.Ignore)]
            public string CurrencySymbol { get; set; }

            /// <summary>
            /// MaintenanceMode and AutoFriendUsers are strings. Any on/off meaning is decided by
            /// whichever caller compares them.
            /// </summary>
            [JsonProperty("maintenance_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string MaintenanceMode { get; set; }

            [JsonProperty("auto_friend_users", NullValueHandling = NullValueHandling.Ignore)]
            public string AutoFriendUsers { get; set; }
            /// <summary>
            /// WavesColor is kept as whatever text the server sends. No colour parsing or
            /// validation happens here.
            /// </summary>
            [JsonProperty("waves_color", NullValueHandling = NullValueHandling.Ignore)]
            public string WavesColor { get; set; }

            /// <summary>
            /// The Total* counters are strings. long.Parse("1200") gives 1200, and a JSON number
            /// 1200 also lands here as "1200". A null counter makes long.Parse throw, so a default
            /// such as TotalSongs ?? "0" avoids that.
            /// </summary>
            [JsonProperty("total_songs", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalSongs { get; set; }

            [JsonProperty("total_albums", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalAlbums { get; set; }

            [JsonProperty("total_plays", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalPlays { get; set; }

            [JsonProperty("total_sales", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalSales { get; set; }

            [JsonProperty("total_users", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalUsers { get; set; }

            [JsonProperty("total_artists", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalArtists { get; set; }

            [JsonProperty("total_playlists", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalPlaylists { get; set; }

            /// <summary>
            /// The JSON key is spelled "total_unactive_users". A response that spells it
            /// differently will not fill this property, and it stays null.
            /// </summary>
            [JsonProperty("total_unactive_users", NullValueHandling = NullValueHandling.Ignore)]
            public string TotalUnactiveUsers { get; set; }

            /// <summary>
            /// SongsStatics follows the same rule as UserStatics: it must be a JSON scalar, or the
            /// read fails.
            /// </summary>
            [JsonProperty("songs_statics", NullValueHandling = NullValueHandling.Ignore)]
            public string SongsStatics { get; set; }

            /// <summary>
            /// Version and ScriptVersion come from separate keys and are not compared or checked to
            /// agree here.
            /// </summary>
            [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
            public string Version { get; set; }

            /// <summary>
            /// ArtistSell and the Stripe* group are strings. StripeCurrency is separate from
            /// Currency and PaypalCurrency, and the three may differ.
            /// </summary>
            [JsonProperty("artist_sell", NullValueHandling = NullValueHandling.Ignore)]
            public string ArtistSell { get; set; }

            [JsonProperty("stripe_version", NullValueHandling = NullValueHandling.Ignore)]
            public string StripeVersion { get; set; }

            [JsonProperty("stripe_secret", NullValueHandling = NullValueHandling.Ignore)]
            public string StripeSecret { get; set; }

            /// <summary>
            /// BankPayment, BankTransferNote and BankDescription are plain text, and none of them
            /// is required for the others.
            /// </summary>
            [JsonProperty("bank_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string BankPayment { get; set; }

            [JsonProperty("bank_transfer_note", NullValueHandling = NullValueHandling.Ignore)]
            public string BankTransferNote { get; set; }

            /// <summary>
            /// WhoCanDownload is raw text. Its allowed values are not listed or enforced by this
            /// class.
            /// </summary>
            [JsonProperty("who_can_download", NullValueHandling = NullValueHandling.Ignore)]
            public string WhoCanDownload { get; set; }

            [JsonProperty("stripe_currency", NullValueHandling = NullValueHandling.Ignore)]
            public string StripeCurrency { get; set; }

            [JsonProperty("paypal_currency", NullValueHandling = NullValueHandling.Ignore)]
            public string PaypalCurrency { get; set; }

            /// <summary>
            /// Push, AndroidPushNative and IosPushNative are strings. Any on/off meaning is up to
            /// the caller.
            /// </summary>
            [JsonProperty("push", NullValueHandling = NullValueHandling.Ignore)]
            public string Push { get; set; }

            [JsonProperty("android_push_native", NullValueHandling = NullValueHandling.Ignore)]
            public string AndroidPushNative { get; set; }

            [JsonProperty("ios_push_native", NullValueHandling = NullValueHandling.Ignore)]
            public string IosPushNative { get; set; }

            /// <summary>
            /// The keys containing "_m_" and those containing "_n_" further down map to different
            /// properties. Swapping one pair for the other reads a different setting.
            /// </summary>
            [JsonProperty("android_m_push_id", NullValueHandling = NullValueHandling.Ignore)]
            public string AndroidMPushId { get; set; }

            [JsonProperty("android_m_push_key", NullValueHandling = NullValueHandling.Ignore)]
            public string AndroidMPushKey { get; set; }

            [JsonProperty("ios_m_push_id", NullValueHandling = NullValueHandling.Ignore)]
            public string IosMPushId { get; set; }

            [JsonProperty("ios_m_push_key", NullValueHandling = NullValueHandling.Ignore)]
            public string IosMPushKey { get; set; }

            /// <summary>
            /// The JSON key is the single word "displaymode" with no underscore, unlike most keys
            /// in this class.
            /// </summary>
            [JsonProperty("displaymode", NullValueHandling = NullValueHandling.Ignore)]
            public string Displaymode { get; set; }

            [JsonProperty("bank_description", NullValueHandling = NullValueHandling.Ignore)]
            public string BankDescription { get; set; }

            /// <summary>
            /// StripePayment and PaypalPayment are switches held as text. They are separate from
            /// StripeId and the PaypalId group, which can be filled even when the switch is off.
            /// </summary>
            [JsonProperty("stripe_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string StripePayment { get; set; }

            [JsonProperty("paypal_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string PaypalPayment { get; set; }

            /// <summary>
            /// MultipleUpload is text. It is not linked to MaxUpload or UserMaxUpload here.
            /// </summary>
            [JsonProperty("multiple_upload", NullValueHandling = NullValueHandling.Ignore)]
            public string MultipleUpload { get; set; }

            [JsonProperty("usr_v_mon", NullValueHandling = NullValueHandling.Ignore)]
            public string UsrVMon { get; set; }

            [JsonProperty("stripe_id", NullValueHandling = NullValueHandling.Ignore)]
            public string StripeId { get; set; }

            /// <summary>
            /// AdVPrice, PubPrice and AdCPrice are strings. Parse them with an explicit culture
            /// before doing any arithmetic.
            /// </summary>
            [JsonProperty("ad_v_price", NullValueHandling = NullValueHandling.Ignore)]
            public string AdVPrice { get; set; }

            [JsonProperty("pub_price", NullValueHandling = NullValueHandling.Ignore)]
            public string PubPrice { get; set; }

            [JsonProperty("ad_c_price", NullValueHandling = NullValueHandling.Ignore)]
            public string AdCPrice { get; set; }

            /// <summary>
            /// Three keys share a prefix here, but "sound_cloud_client_id" and
            /// "sound_cloud_client_secret" are spelled with an extra underscore that
            /// "soundcloud_login" lacks. Each property only fills from its exact spelling.
            /// </summary>
            [JsonProperty("sound_cloud_client_id", NullValueHandling = NullValueHandling.Ignore)]
            public string SoundCloudClientId { get; set; }

            [JsonProperty("soundcloud_login", NullValueHandling = NullValueHandling.Ignore)]
            public string SoundcloudLogin { get; set; }

            [JsonProperty("sound_cloud_client_secret", NullValueHandling = NullValueHandling.Ignore)]
            public string SoundCloudClientSecret { get; set; }
            /// <summary>
            /// Newtonsoft.Json tries an exact key match first and falls back to a case-insensitive
            /// one when reading. So "emailNotification" also accepts "emailnotification". When
            /// writing, the attribute spelling is always used.
            /// </summary>
            [JsonProperty("emailNotification", NullValueHandling = NullValueHandling.Ignore)]
            public string EmailNotification { get; set; }
            /// <summary>
            /// LoginAuth, TwoFactor and TwoFactorType are independent strings. A type can be
            /// present while the switch is off or null.
            /// </summary>
            [JsonProperty("login_auth", NullValueHandling = NullValueHandling.Ignore)]
            public string LoginAuth { get; set; }
            [JsonProperty("two_factor", NullValueHandling = NullValueHandling.Ignore)]
            public string TwoFactor { get; set; }
            [JsonProperty("two_factor_type", NullValueHandling = NullValueHandling.Ignore)]
            public string TwoFactorType { get; set; }
            /// <summary>
            /// The SMS group holds credentials and two phone numbers as plain strings. No number
            /// format is checked.
            /// </summary>
            [JsonProperty("sms_twilio_username", NullValueHandling = NullValueHandling.Ignore)]
            public string SmsTwilioUsername { get; set; }

            [JsonProperty("sms_twilio_password", NullValueHandling = NullValueHandling.Ignore)]
            public string SmsTwilioPassword { get; set; }

            [JsonProperty("sms_t_phone_number", NullValueHandling = NullValueHandling.Ignore)]
            public string SmsTPhoneNumber { get; set; }

            [JsonProperty("sms_phone_number", NullValueHandling = NullValueHandling.Ignore)]
            public string SmsPhoneNumber { get; set; }
            /// <summary>
            /// RapidapiKey is a plain string. It is included on output unless it is null.
            /// </summary>
            [JsonProperty("rapidapi_key", NullValueHandling = NullValueHandling.Ignore)]
            public string RapidapiKey { get; set; }
            /// <summary>
            /// Each import switch is its own string. One can be on while another is null.
            /// </summary>
            [JsonProperty("soundcloud_go", NullValueHandling = NullValueHandling.Ignore)]
            public string SoundcloudGo { get; set; }

            [JsonProperty("soundcloud_import", NullValueHandling = NullValueHandling.Ignore)]
            public string SoundcloudImport { get; set; }

            [JsonProperty("radio_station_import", NullValueHandling = NullValueHandling.Ignore)]
            public string RadioStationImport { get; set; }

            /// <summary>
            /// AffiliateType picks between AmountRef and AmountPercentRef only in whatever code
            /// reads it. Both are strings here, so parse AmountPercentRef, for example "10" gives
            /// 10, before using it as a rate.
            /// </summary>
            [JsonProperty("affiliate_system", NullValueHandling = NullValueHandling.Ignore)]
            public string AffiliateSystem { get; set; }

            [JsonProperty("affiliate_type", NullValueHandling = NullValueHandling.Ignore)]
            public string AffiliateType { get; set; }

            [JsonProperty("amount_ref", NullValueHandling = NullValueHandling.Ignore)]
            public string AmountRef { get; set; }

            [JsonProperty("amount_percent_ref", NullValueHandling = NullValueHandling.Ignore)]
            public string AmountPercentRef { get; set; }
            /// <summary>
            /// DiscoverLand is a single string setting, read as-is.
            /// </summary>
            [JsonProperty("discover_land", NullValueHandling = NullValueHandling.Ignore)]
            public string DiscoverLand { get; set; }

            /// <summary>
            /// ItunesImport, ItunesAffiliate and ItunesPartnerToken are independent strings.
            /// </summary>
            [JsonProperty("itunes_import", NullValueHandling = NullValueHandling.Ignore)]
            public string ItunesImport { get; set; }

            [JsonProperty("itunes_affiliate", NullValueHandling = NullValueHandling.Ignore)]
            public string ItunesAffiliate { get; set; }

            [JsonProperty("itunes_partner_token", NullValueHandling = NullValueHandling.Ignore)]
            public string ItunesPartnerToken { get; set; }

            [JsonProperty("deezer_import", NullValueHandling = NullValueHandling.Ignore)]
            public string DeezerImport { get; set; }

            /// <summary>
            /// AudioAds and WhoAudioAds are text. WhoAudioAds has no fixed value set in this class.
            /// </summary>
            [JsonProperty("audio_ads", NullValueHandling = NullValueHandling.Ignore)]
            public string AudioAds { get; set; }

            [JsonProperty("who_audio_ads", NullValueHandling = NullValueHandling.Ignore)]
            public string WhoAudioAds { get; set; }

            /// <summary>
            /// WhoCanUpload is text, separate from WhoCanDownload.
            /// </summary>
            [JsonProperty("who_can_upload", NullValueHandling = NullValueHandling.Ignore)]
            public string WhoCanUpload { get; set; }
            [JsonProperty("android_n_push_id", NullValueHandling = NullValueHandling.Ignore)]
            public string AndroidNPushId { get; set; }

            [JsonProperty("android_n_push_key", NullValueHandling = NullValueHandling.Ignore)]
            public string AndroidNPushKey { get; set; }

            [JsonProperty("ios_n_push_id", NullValueHandling = NullValueHandling.Ignore)]
            public string IosNPushId { get; set; }

            [JsonProperty("ios_n_push_key", NullValueHandling = NullValueHandling.Ignore)]
            public string IosNPushKey { get; set; }

            /// <summary>
            /// WebPushId and WebPushKey are a third push pair, separate from both mobile pairs
            /// above.
            /// </summary>
            [JsonProperty("web_push_id", NullValueHandling = NullValueHandling.Ignore)]
            public string WebPushId { get; set; }

            [JsonProperty("web_push_key", NullValueHandling = NullValueHandling.Ignore)]
            public string WebPushKey { get; set; }

            /// <summary>
            /// ThemeUrl, SiteUrl and AjaxUrl are raw strings. Joining a path onto them has to deal
            /// with a trailing slash, because none is added or removed here.
            /// </summary>
            [JsonProperty("theme_url", NullValueHandling = NullValueHandling.Ignore)]
            public string ThemeUrl { get; set; }

            [JsonProperty("site_url", NullValueHandling = NullValueHandling.Ignore)]
            public string SiteUrl { get; set; }

            [JsonProperty("ajax_url", NullValueHandling = NullValueHandling.Ignore)]
            public string AjaxUrl { get; set; }

            [JsonProperty("script_version", NullValueHandling = NullValueHandling.Ignore)]
            public string ScriptVersion { get; set; }

            /// <summary>
            /// AllowUserCreateBlog is stored as text, not bool.
            /// </summary>
            [JsonProperty("allow_user_create_blog", NullValueHandling = NullValueHandling.Ignore)]
            public string AllowUserCreateBlog { get; set; }

            /// <summary>
            /// PointSystem is a string switch, while most of its costs below are long?. Check the
            /// switch by text and the costs as numbers.
            /// </summary>
            [JsonProperty("point_system", NullValueHandling = NullValueHandling.Ignore)]
            public string PointSystem { get; set; }

            /// <summary>
            /// Each point_system_*_cost here is long?, so a missing or null key gives null, not 0.
            /// With Newtonsoft.Json a numeric string "5" reads as 5 and an empty string reads as
            /// null, while non-numeric text throws and fails the whole object.
            /// PointSystemCommentCost ?? 0 gives 0 when the key is absent.
            /// </summary>
            [JsonProperty("point_system_comment_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemCommentCost { get; set; }

            [JsonProperty("point_system_upload_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemUploadCost { get; set; }

            /// <summary>
            /// The key reads "point_system_replay_comment_cost", and the property name keeps that
            /// spelling.
            /// </summary>
            [JsonProperty("point_system_replay_comment_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemReplayCommentCost { get; set; }

            [JsonProperty("point_system_like_track_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemLikeTrackCost { get; set; }

            [JsonProperty("point_system_dislike_track_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemDislikeTrackCost { get; set; }

            [JsonProperty("point_system_like_comment_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemLikeCommentCost { get; set; }

            [JsonProperty("point_system_repost_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemRepostCost { get; set; }

            /// <summary>
            /// PointSystemTrackDownloadCost, like the other costs, holds whole numbers only. A cost
            /// with a fractional part cannot be stored here without loss.
            /// </summary>
            [JsonProperty("point_system_track_download_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemTrackDownloadCost { get; set; }

            [JsonProperty("point_system_like_blog_comment_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemLikeBlogCommentCost { get; set; }

            [JsonProperty("point_system_unlike_comment_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemUnlikeCommentCost { get; set; }

            [JsonProperty("point_system_unlike_blog_comment_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemUnlikeBlogCommentCost { get; set; }

            [JsonProperty("point_system_import_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemImportCost { get; set; }

            /// <summary>
            /// PointSystemPurchaseTrackCost and PointSystemGoProCost follow the same nullable rule
            /// as the other costs; test HasValue before doing any arithmetic.
            /// </summary>
            [JsonProperty("point_system_purchase_track_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemPurchaseTrackCost { get; set; }

            [JsonProperty("point_system_go_pro_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemGoProCost { get; set; }

            [JsonProperty("point_system_review_track_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemReviewTrackCost { get; set; }

            /// <summary>
            /// The report, playlist and profile-picture cost keys are mapped exactly as the other
            /// costs, each to its own long?.
            /// </summary>
            [JsonProperty("point_system_report_track_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemReportTrackCost { get; set; }
            [JsonProperty("point_system_report_comment_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemReportCommentCost { get; set; }
            [JsonProperty("point_system_add_to_playlist_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemAddToPlaylistCost { get; set; }
            [JsonProperty("point_system_create_new_playlist_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemCreateNewPlaylistCost { get; set; }
            [JsonProperty("point_system_update_profile_picture_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemUpdateProfilePictureCost { get; set; }
            [JsonProperty("point_system_update_profile_cover_cost", NullValueHandling = NullValueHandling.Ignore)]
            public long? PointSystemUpdateProfileCoverCost { get; set; }

            /// <summary>
            /// Unlike the costs around it, PointSystemPointsToDollar is a string. Any conversion
            /// rate must be parsed with an explicit culture before use.
            /// </summary>
            [JsonProperty("point_system_points_to_dollar", NullValueHandling = NullValueHandling.Ignore)]
            public string PointSystemPointsToDollar { get; set; }

            /// <summary>
            /// PreventSystem, BadLoginLimit and LockTime are long?. The unit of LockTime is not
            /// stated here. A lifted comparison with null is false, so attempts &gt;= BadLoginLimit
            /// stays false while the limit is null.
            /// </summary>
            [JsonProperty("prevent_system", NullValueHandling = NullValueHandling.Ignore)]
            public long? PreventSystem { get; set; }

            [JsonProperty("bad_login_limit", NullValueHandling = NullValueHandling.Ignore)]
            public long? BadLoginLimit { get; set; }

            [JsonProperty("lock_time", NullValueHandling = NullValueHandling.Ignore)]
            public long? LockTime { get; set; }

            /// <summary>
            /// FameSystem and ViewsCount are nullable numbers. No link between them is enforced
            /// here.
            /// </summary>
            [JsonProperty("fame_system", NullValueHandling = NullValueHandling.Ignore)]
            public long? FameSystem { get; set; }

            [JsonProperty("views_count", NullValueHandling = NullValueHandling.Ignore)]
            public long? ViewsCount { get; set; }

            /// <summary>
            /// DonateSystem and TagArtistSystem are long? switches. Null means the key was absent,
            /// which is not the same as 0.
            /// </summary>
            [JsonProperty("donate_system", NullValueHandling = NullValueHandling.Ignore)]
            public long? DonateSystem { get; set; }

            [JsonProperty("tag_artist_system", NullValueHandling = NullValueHandling.Ignore)]
            public long? TagArtistSystem { get; set; }

            /// <summary>
            /// With a null MaxCharacters, a check like text.Length &gt; MaxCharacters is always
            /// false in C#. For example, 300 &gt; null is false, so no limit applies unless the
            /// caller supplies a default such as MaxCharacters ?? 640.
            /// </summary>
            [JsonProperty("maxCharacters", NullValueHandling = NullValueHandling.Ignore)]
            public long? MaxCharacters { get; set; }

            /// <summary>
            /// Each payment gateway group from here on follows the same pattern: a switch string,
            /// often a mode, and one or more key or secret strings. Every part may be null on its
            /// own.
            /// </summary>
            [JsonProperty("cashfree_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string CashfreePayment { get; set; }

            [JsonProperty("cashfree_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string CashfreeMode { get; set; }

            [JsonProperty("cashfree_client_key", NullValueHandling = NullValueHandling.Ignore)]
            public string CashfreeClientKey { get; set; }

            [JsonProperty("cashfree_secret_key", NullValueHandling = NullValueHandling.Ignore)]
            public string CashfreeSecretKey { get; set; }

            [JsonProperty("paystack_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string PaystackPayment { get; set; }

            [JsonProperty("paystack_secret_key", NullValueHandling = NullValueHandling.Ignore)]
            public string PaystackSecretKey { get; set; }

            [JsonProperty("razorpay_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string RazorpayPayment { get; set; }

            [JsonProperty("razorpay_key_id", NullValueHandling = NullValueHandling.Ignore)]
            public string RazorpayKeyId { get; set; }

            [JsonProperty("razorpay_key_secret", NullValueHandling = NullValueHandling.Ignore)]
            public string RazorpayKeySecret { get; set; }

            [JsonProperty("paysera_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string PayseraPayment { get; set; }

            /// <summary>
            /// PayseraMode is long?, while most other gateway modes are strings. Compare it as a
            /// number, and test HasValue first.
            /// </summary>
            [JsonProperty("paysera_mode", NullValueHandling = NullValueHandling.Ignore)]
            public long? PayseraMode { get; set; }

            [JsonProperty("paysera_project_id", NullValueHandling = NullValueHandling.Ignore)]
            public string PayseraProjectId { get; set; }

            [JsonProperty("paysera_sign_password", NullValueHandling = NullValueHandling.Ignore)]
            public string PayseraSignPassword { get; set; }

            [JsonProperty("checkout_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string CheckoutPayment { get; set; }

            [JsonProperty("checkout_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string CheckoutMode { get; set; }

            [JsonProperty("checkout_currency", NullValueHandling = NullValueHandling.Ignore)]
            public string CheckoutCurrency { get; set; }

            [JsonProperty("checkout_seller_id", NullValueHandling = NullValueHandling.Ignore)]
            public string CheckoutSellerId { get; set; }

            [JsonProperty("checkout_publishable_key", NullValueHandling = NullValueHandling.Ignore)]
            public string CheckoutPublishableKey { get; set; }

            /// <summary>
            /// CheckoutPrivateKey is serialized back out with the rest of the group unless it is
            /// null.
            /// </summary>
            [JsonProperty("checkout_private_key", NullValueHandling = NullValueHandling.Ignore)]
            public string CheckoutPrivateKey { get; set; }

            /// <summary>
            /// The iyzipay buyer and address fields are separate strings, and none of them is
            /// checked for format.
            /// </summary>
            [JsonProperty("iyzipay_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayPayment { get; set; }

            [JsonProperty("iyzipay_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayMode { get; set; }

            [JsonProperty("iyzipay_key", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayKey { get; set; }

            [JsonProperty("iyzipay_secret_key", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipaySecretKey { get; set; }

            [JsonProperty("iyzipay_buyer_id", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayBuyerId { get; set; }

            [JsonProperty("iyzipay_buyer_name", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayBuyerName { get; set; }

            [JsonProperty("iyzipay_buyer_surname", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayBuyerSurname { get; set; }

            [JsonProperty("iyzipay_buyer_gsm_number", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayBuyerGsmNumber { get; set; }

            [JsonProperty("iyzipay_buyer_email", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayBuyerEmail { get; set; }

            [JsonProperty("iyzipay_identity_number", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayIdentityNumber { get; set; }

            [JsonProperty("iyzipay_address", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayAddress { get; set; }

            [JsonProperty("iyzipay_city", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayCity { get; set; }

            [JsonProperty("iyzipay_country", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayCountry { get; set; }

            [JsonProperty("iyzipay_zip", NullValueHandling = NullValueHandling.Ignore)]
            public string IyzipayZip { get; set; }

            [JsonProperty("payu_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string PayuPayment { get; set; }

            /// <summary>
            /// PayuMode is long?, like PayseraMode, and unlike the string mode fields of the other
            /// gateways.
            /// </summary>
            [JsonProperty("payu_mode", NullValueHandling = NullValueHandling.Ignore)]
            public long? PayuMode { get; set; }

            [JsonProperty("payu_merchant_id", NullValueHandling = NullValueHandling.Ignore)]
            public string PayuMerchantId { get; set; }

            [JsonProperty("payu_secret_key", NullValueHandling = NullValueHandling.Ignore)]
            public string PayuSecretKey { get; set; }

            [JsonProperty("payu_buyer_name", NullValueHandling = NullValueHandling.Ignore)]
            public string PayuBuyerName { get; set; }

            [JsonProperty("payu_buyer_surname", NullValueHandling = NullValueHandling.Ignore)]
            public string PayuBuyerSurname { get; set; }

            [JsonProperty("payu_buyer_gsm_number", NullValueHandling = NullValueHandling.Ignore)]
            public string PayuBuyerGsmNumber { get; set; }

            [JsonProperty("payu_buyer_email", NullValueHandling = NullValueHandling.Ignore)]
            public string PayuBuyerEmail { get; set; }

            [JsonProperty("securionpay_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string SecurionpayPayment { get; set; }

            [JsonProperty("securionpay_public_key", NullValueHandling = NullValueHandling.Ignore)]
            public string SecurionpayPublicKey { get; set; }

            [JsonProperty("securionpay_secret_key", NullValueHandling = NullValueHandling.Ignore)]
            public string SecurionpaySecretKey { get; set; }

            [JsonProperty("authorize_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string AuthorizePayment { get; set; }

            /// <summary>
            /// AuthorizeTestMode is a string, not bool, so a caller reads it by text comparison.
            /// </summary>
            [JsonProperty("authorize_test_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string AuthorizeTestMode { get; set; }

            [JsonProperty("authorize_login_id", NullValueHandling = NullValueHandling.Ignore)]
            public string AuthorizeLoginId { get; set; }

            [JsonProperty("authorize_transaction_key", NullValueHandling = NullValueHandling.Ignore)]
            public string AuthorizeTransactionKey { get; set; }

            /// <summary>
            /// InviteLinksSystem and UserLinksLimit are long?. ExpireUserLinks is text and must be
            /// parsed by the caller.
            /// </summary>
            [JsonProperty("invite_links_system", NullValueHandling = NullValueHandling.Ignore)]
            public long? InviteLinksSystem { get; set; }

            [JsonProperty("user_links_limit", NullValueHandling = NullValueHandling.Ignore)]
            public long? UserLinksLimit { get; set; }

            [JsonProperty("expire_user_links", NullValueHandling = NullValueHandling.Ignore)]
            public string ExpireUserLinks { get; set; }

            /// <summary>
            /// EventSystem is a nullable number switch. EventCommission further down is stored
            /// separately.
            /// </summary>
            [JsonProperty("event_system", NullValueHandling = NullValueHandling.Ignore)]
            public long? EventSystem { get; set; }

            /// <summary>
            /// ChannelTrailer and ChannelTrailerUpload are independent strings.
            /// </summary>
            [JsonProperty("channel_trailer", NullValueHandling = NullValueHandling.Ignore)]
            public string ChannelTrailer { get; set; }

            [JsonProperty("channel_trailer_upload", NullValueHandling = NullValueHandling.Ignore)]
            public string ChannelTrailerUpload { get; set; }

            /// <summary>
            /// StorySystem is a string switch, while StoryPrice is long? and so holds whole numbers
            /// only.
            /// </summary>
            [JsonProperty("story_system", NullValueHandling = NullValueHandling.Ignore)]
            public string StorySystem { get; set; }

            [JsonProperty("story_price", NullValueHandling = NullValueHandling.Ignore)]
            public long? StoryPrice { get; set; }

            /// <summary>
            /// StoreSystem and StoreReviewSystem are strings, while StoreCommission is long?, so
            /// the group mixes text switches with a numeric rate.
            /// </summary>
            [JsonProperty("store_system", NullValueHandling = NullValueHandling.Ignore)]
            public string StoreSystem { get; set; }

            [JsonProperty("store_review_system", NullValueHandling = NullValueHandling.Ignore)]
            public string StoreReviewSystem { get; set; }

            [JsonProperty("store_commission", NullValueHandling = NullValueHandling.Ignore)]
            public long? StoreCommission { get; set; }

            /// <summary>
            /// The login switches in this group are strings matched to lower snake-case keys.
            /// </summary>
            [JsonProperty("linkedin_login", NullValueHandling = NullValueHandling.Ignore)]
            public string LinkedinLogin { get; set; }

            [JsonProperty("vkontakte_login", NullValueHandling = NullValueHandling.Ignore)]
            public string VkontakteLogin { get; set; }

            [JsonProperty("instagram_login", NullValueHandling = NullValueHandling.Ignore)]
            public string InstagramLogin { get; set; }

            [JsonProperty("qq_login", NullValueHandling = NullValueHandling.Ignore)]
            public string QqLogin { get; set; }

            [JsonProperty("wechat_login", NullValueHandling = NullValueHandling.Ignore)]
            public string WechatLogin { get; set; }

            [JsonProperty("discord_login", NullValueHandling = NullValueHandling.Ignore)]
            public string DiscordLogin { get; set; }

            [JsonProperty("mailru_login", NullValueHandling = NullValueHandling.Ignore)]
            public string MailruLogin { get; set; }

            /// <summary>
            /// The app ID and key pairs use mixed-case keys such as "VkontakteAppId" and
            /// "instagramAppkey". Writing uses exactly these spellings. Reading also accepts a
            /// case-only variant through the case-insensitive fallback.
            /// </summary>
            [JsonProperty("linkedinAppId", NullValueHandling = NullValueHandling.Ignore)]
            public string LinkedinAppId { get; set; }

            [JsonProperty("linkedinAppKey", NullValueHandling = NullValueHandling.Ignore)]
            public string LinkedinAppKey { get; set; }

            [JsonProperty("VkontakteAppId", NullValueHandling = NullValueHandling.Ignore)]
            public string VkontakteAppId { get; set; }

            [JsonProperty("VkontakteAppKey", NullValueHandling = NullValueHandling.Ignore)]
            public string VkontakteAppKey { get; set; }

            [JsonProperty("instagramAppId", NullValueHandling = NullValueHandling.Ignore)]
            public string InstagramAppId { get; set; }

            [JsonProperty("instagramAppkey", NullValueHandling = NullValueHandling.Ignore)]
            public string InstagramAppkey { get; set; }

            [JsonProperty("qqAppId", NullValueHandling = NullValueHandling.Ignore)]
            public string QqAppId { get; set; }

            [JsonProperty("qqAppkey", NullValueHandling = NullValueHandling.Ignore)]
            public string QqAppkey { get; set; }

            [JsonProperty("WeChatAppId", NullValueHandling = NullValueHandling.Ignore)]
            public string WeChatAppId { get; set; }

            [JsonProperty("WeChatAppkey", NullValueHandling = NullValueHandling.Ignore)]
            public string WeChatAppkey { get; set; }

            [JsonProperty("DiscordAppId", NullValueHandling = NullValueHandling.Ignore)]
            public string DiscordAppId { get; set; }

            [JsonProperty("DiscordAppkey", NullValueHandling = NullValueHandling.Ignore)]
            public string DiscordAppkey { get; set; }

            [JsonProperty("MailruAppId", NullValueHandling = NullValueHandling.Ignore)]
            public string MailruAppId { get; set; }

            [JsonProperty("MailruAppkey", NullValueHandling = NullValueHandling.Ignore)]
            public string MailruAppkey { get; set; }

            /// <summary>
            /// EventCommission is long?, so it holds whole numbers only, and null when absent.
            /// </summary>
            [JsonProperty("event_commission", NullValueHandling = NullValueHandling.Ignore)]
            public long? EventCommission { get; set; }

            /// <summary>
            /// YoutubeImport, YoutubeVideo and YoutubeKey are independent strings.
            /// </summary>
            [JsonProperty("youtube_import", NullValueHandling = NullValueHandling.Ignore)]
            public string YoutubeImport { get; set; }

            [JsonProperty("youtube_video", NullValueHandling = NullValueHandling.Ignore)]
            public string YoutubeVideo { get; set; }

            [JsonProperty("youtube_key", NullValueHandling = NullValueHandling.Ignore)]
            public string YoutubeKey { get; set; }

            /// <summary>
            /// Spaces is the switch for a storage group whose name, key, secret and region are
            /// separate strings.
            /// </summary>
            [JsonProperty("spaces", NullValueHandling = NullValueHandling.Ignore)]
            public string Spaces { get; set; }

            [JsonProperty("space_name", NullValueHandling = NullValueHandling.Ignore)]
            public string SpaceName { get; set; }

            [JsonProperty("spaces_key", NullValueHandling = NullValueHandling.Ignore)]
            public string SpacesKey { get; set; }

            [JsonProperty("spaces_secret", NullValueHandling = NullValueHandling.Ignore)]
            public string SpacesSecret { get; set; }

            [JsonProperty("space_region", NullValueHandling = NullValueHandling.Ignore)]
            public string SpaceRegion { get; set; }

            /// <summary>
            /// SizeIssue, Seo and PointsTo are raw text with no fixed values in this class.
            /// </summary>
            [JsonProperty("size_issue", NullValueHandling = NullValueHandling.Ignore)]
            public string SizeIssue { get; set; }

            [JsonProperty("seo", NullValueHandling = NullValueHandling.Ignore)]
            public string Seo { get; set; }

            [JsonProperty("points_to", NullValueHandling = NullValueHandling.Ignore)]
            public string PointsTo { get; set; }

            /// <summary>
            /// PointSystemListenToSongCost is a string, unlike the long? costs above. It needs its
            /// own parsing: long.TryParse("3", out var c) gives 3.
            /// </summary>
            [JsonProperty("point_system_listen_to_song_cost", NullValueHandling = NullValueHandling.Ignore)]
            public string PointSystemListenToSongCost { get; set; }

            /// <summary>
            /// CurrencyArray and CurrencySymbolArray are typed string. A response that sends either
            /// one as a real JSON array fails to read, so they can only carry text, which the
            /// caller splits or decodes.
            /// </summary>
            [JsonProperty("currency_array", NullValueHandling = NullValueHandling.Ignore)]
            public string CurrencyArray { get; set; }

            [JsonProperty("currency_symbol_array", NullValueHandling = NullValueHandling.Ignore)]
            public string CurrencySymbolArray { get; set; }

            /// <summary>
            /// The Google* group holds a refresh token and a client ID and secret as strings.
            /// GoogleDrive is the switch.
            /// </summary>
            [JsonProperty("google_refreshToken", NullValueHandling = NullValueHandling.Ignore)]
            public string GoogleRefreshToken { get; set; }

            [JsonProperty("google_ClientId", NullValueHandling = NullValueHandling.Ignore)]
            public string GoogleClientId { get; set; }

            [JsonProperty("google_ClientSecret", NullValueHandling = NullValueHandling.Ignore)]
            public string GoogleClientSecret { get; set; }

            [JsonProperty("google_drive", NullValueHandling = NullValueHandling.Ignore)]
            public string GoogleDrive { get; set; }

            /// <summary>
            /// The gateway groups from here to YoomoneyNotificationsSecret repeat the same pattern
            /// of a switch, an optional mode, and key strings.
            /// </summary>
            [JsonProperty("fortumo_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string FortumoPayment { get; set; }

            [JsonProperty("fortumo_service_id", NullValueHandling = NullValueHandling.Ignore)]
            public string FortumoServiceId { get; set; }

            [JsonProperty("aamarpay_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string AamarpayPayment { get; set; }

            [JsonProperty("aamarpay_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string AamarpayMode { get; set; }

            [JsonProperty("aamarpay_store_id", NullValueHandling = NullValueHandling.Ignore)]
            public string AamarpayStoreId { get; set; }

            [JsonProperty("aamarpay_signature_key", NullValueHandling = NullValueHandling.Ignore)]
            public string AamarpaySignatureKey { get; set; }
            [JsonProperty("ngenius_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string NgeniusPayment { get; set; }

            [JsonProperty("ngenius_mode", NullValueHandling = NullValueHandling.Ignore)]
            public string NgeniusMode { get; set; }

            [JsonProperty("ngenius_api_key", NullValueHandling = NullValueHandling.Ignore)]
            public string NgeniusApiKey { get; set; }

            [JsonProperty("ngenius_outlet_id", NullValueHandling = NullValueHandling.Ignore)]
            public string NgeniusOutletId { get; set; }

            [JsonProperty("coinbase_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string CoinbasePayment { get; set; }

            [JsonProperty("coinbase_key", NullValueHandling = NullValueHandling.Ignore)]
            public string CoinbaseKey { get; set; }

            [JsonProperty("coinpayments", NullValueHandling = NullValueHandling.Ignore)]
            public string Coinpayments { get; set; }

            [JsonProperty("coinpayments_secret", NullValueHandling = NullValueHandling.Ignore)]
            public string CoinpaymentsSecret { get; set; }

            [JsonProperty("coinpayments_public_key", NullValueHandling = NullValueHandling.Ignore)]
            public string CoinpaymentsPublicKey { get; set; }

            [JsonProperty("coinpayments_coin", NullValueHandling = NullValueHandling.Ignore)]
            public string CoinpaymentsCoin { get; set; }

            /// <summary>
            /// Coinpayments and CoinpaymentsCoins are separate fields, and nothing here checks that
            /// they agree.
            /// </summary>
            [JsonProperty("coinpayments_coins", NullValueHandling = NullValueHandling.Ignore)]
            public string CoinpaymentsCoins { get; set; }
            /// <summary>
            /// PasswordComplexitySystem, RememberDevice and AutoUsername are long?. Null means the
            /// key was absent, not that the feature is off.
            /// </summary>
            [JsonProperty("password_complexity_system", NullValueHandling = NullValueHandling.Ignore)]
            public long? PasswordComplexitySystem { get; set; }

            [JsonProperty("remember_device", NullValueHandling = NullValueHandling.Ignore)]
            public long? RememberDevice { get; set; }

            [JsonProperty("auto_username", NullValueHandling = NullValueHandling.Ignore)]
            public long? AutoUsername { get; set; }

            /// <summary>
            /// The Yoomoney group keeps its wallet ID and notification secret as plain strings.
            /// </summary>
            [JsonProperty("yoomoney_payment", NullValueHandling = NullValueHandling.Ignore)]
            public string YoomoneyPayment { get; set; }

            [JsonProperty("yoomoney_wallet_id", NullValueHandling = NullValueHandling.Ignore)]
            public string YoomoneyWalletId { get; set; }

            [JsonProperty("yoomoney_notifications_secret", NullValueHandling = NullValueHandling.Ignore)]
            public string YoomoneyNotificationsSecret { get; set; }
            /// <summary>
            /// BlogCategories and ProductsCategories need a JSON object whose keys are strings and
            /// whose values are scalars. They stay null when the key is absent, so check for null
            /// before a foreach. A JSON array in either place makes deserialization throw.
            /// </summary>
            [JsonProperty("blog_categories", NullValueHandling = NullValueHandling.Ignore)]
            public Dictionary<string, string> BlogCategories { get; set; }

            [JsonProperty("products_categories", NullValueHandling = NullValueHandling.Ignore)]
            public Dictionary<string, string> ProductsCategories { get; set; }

            /// <summary>
            /// ImageQuality has no JsonProperty attribute, so Newtonsoft.Json matches it by
            /// property name, case-insensitively, when reading. It stays 0 when absent and is
            /// always written on output. Because it is a non-nullable int without Ignore, a JSON
            /// null here fails the read.
            /// </summary>
            public int ImageQuality { get; set; }
        }
    }
}
