using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Event;
using DeepSoundClient.Classes.Playlist;
using DeepSoundClient.Classes.User;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DeepSoundClient.Classes.Global;

public class UserDataObject
{
    /// <summary>
    /// Get or sets UserId, (Do Not Pass UserId When Creating New Object)
    /// </summary>
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }
     
    /// <summary>
    ///  Get or sets username 
    /// </summary> 
    [JsonProperty("username", NullValueHandling = NullValueHandling.Ignore)]
    public string Username { get; set; }

    /// <summary>
    /// Get or sets Email 
    /// </summary> 
    [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
    public string Email { get; set; }

    /// <summary>
    /// Get or sets IpAddress 
    /// </summary> 
    [JsonProperty("ip_address", NullValueHandling = NullValueHandling.Ignore)]
    public string IpAddress { get; set; }
     
    ///<summary>
    /// Get or sets FullName 
    /// </summary>  
    [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    ///<summary>
    /// Get or sets gender: [male, female] 
    /// </summary>  
    [JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
    public string Gender { get; set; }

    /// <summary>
    /// Get or sets EmailCode 
    /// </summary>
    [JsonProperty("email_code", NullValueHandling = NullValueHandling.Ignore)]
    public string EmailCode { get; set; }

    /// <summary>
    /// Get or sets Language 
    /// </summary>
    [JsonProperty("language", NullValueHandling = NullValueHandling.Ignore)]
    public string Language { get; set; }

    /// <summary>
    /// Get or sets Avatar 
    /// </summary>
    [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
    public string Avatar { get; set; }

    /// <summary>
    /// Get or sets Cover 
    /// </summary>
    [JsonProperty("cover", NullValueHandling = NullValueHandling.Ignore)]
    public string Cover { get; set; }

    /// <summary>
    /// Get or sets Src: [facebook, google, twitter, linkedin, import] 
    /// </summary>
    [JsonProperty("src", NullValueHandling = NullValueHandling.Ignore)]
    public string Src { get; set; }

    /// <summary>
    /// Get or sets CountryId 
    /// </summary>
    [JsonProperty("country_id", NullValueHandling = NullValueHandling.Ignore)]
    public long CountryId { get; set; }
     
    /// <summary>
    /// Get or sets Age 
    /// </summary>
    [JsonProperty("age", NullValueHandling = NullValueHandling.Ignore)]
    public long Age { get; set; }

    /// <summary>
    /// Get or sets About 
    /// </summary>
    [JsonProperty("about", NullValueHandling = NullValueHandling.Ignore)]
    public string About { get; set; }

    /// <summary>
    /// Get or sets Google 
    /// </summary>
    [JsonProperty("google", NullValueHandling = NullValueHandling.Ignore)]
    public string Google { get; set; }

    /// <summary>
    /// Get or sets Facebook 
    /// </summary>
    [JsonProperty("facebook", NullValueHandling = NullValueHandling.Ignore)]
    public string Facebook { get; set; }

    /// <summary>
    /// Get or sets Twitter 
    /// </summary>
    [JsonProperty("twitter", NullValueHandling = NullValueHandling.Ignore)]
    public string Twitter { get; set; }

    /// <summary>
    /// Get or sets Instagram 
    /// </summary>
    [JsonProperty("instagram", NullValueHandling = NullValueHandling.Ignore)]
    public string Instagram { get; set; }

    ///<summary>
    ///Active?: [0 , 1]
    ///</summary>
    [JsonProperty("active", NullValueHandling = NullValueHandling.Ignore)]
    public long Active { get; set; }

    ///<summary>
    ///Admin?:  [0 , 1]
    ///</summary>
    [JsonProperty("admin", NullValueHandling = NullValueHandling.Ignore)]
    public long Admin { get; set; }

    ///<summary>
    ///Verified?: [0 , 1]
    ///</summary>
    [JsonProperty("verified", NullValueHandling = NullValueHandling.Ignore)]
    public long Verified { get; set; }

    /// <summary>
    /// Get or sets LastActive 
    /// </summary>
    [JsonProperty("last_active", NullValueHandling = NullValueHandling.Ignore)]
    public long LastActive { get; set; }

    /// <summary>
    /// Get or sets Registered [Date Time] 
    /// </summary>
    [JsonProperty("registered", NullValueHandling = NullValueHandling.Ignore)]
    public string Registered { get; set; }

    ///<summary>
    // Total user uploads 
    ///</summary>
    [JsonProperty("uploads", NullValueHandling = NullValueHandling.Ignore)]
    public double? Uploads { get; set; }

    /// <summary>
    /// Get or sets Wallet 
    /// </summary>
    [JsonProperty("wallet", NullValueHandling = NullValueHandling.Ignore)]
    public string Wallet { get; set; }

    /// <summary>
    /// Get or sets Balance 
    /// </summary>
    [JsonProperty("balance", NullValueHandling = NullValueHandling.Ignore)]
    public string Balance { get; set; }

    /// <summary>
    /// Get or sets Website 
    /// </summary>
    [JsonProperty("website", NullValueHandling = NullValueHandling.Ignore)]
    public string Website { get; set; }

    /// <summary>
    /// Is user artist 
    /// </summary>
    [JsonProperty("artist", NullValueHandling = NullValueHandling.Ignore)]
    public string Artist { get; set; }
     
    ///<summary>
    /// Is user pro 
    ///</summary>
    [JsonProperty("is_pro", NullValueHandling = NullValueHandling.Ignore)]
    public long IsPro { get; set; }
     
    ///<summary>
    /// Is Pro Expire Time
    ///</summary>
    [JsonProperty("pro_time", NullValueHandling = NullValueHandling.Ignore)]
    public long ProTime { get; set; }

    ///<summary>
    /// Last Follow Id 
    ///</summary>
    [JsonProperty("last_follow_id", NullValueHandling = NullValueHandling.Ignore)]
    public long LastFollowId { get; set; }

    ///<summary>
    /// Ios Device Id 
    ///</summary>
    [JsonProperty("ios_device_id", NullValueHandling = NullValueHandling.Ignore)]
    public string IosDeviceId { get; set; }

    ///<summary>
    /// Android Device Id 
    ///</summary>
    [JsonProperty("android_device_id", NullValueHandling = NullValueHandling.Ignore)]
    public string AndroidDeviceId { get; set; }

    ///<summary>
    /// Web Device Id 
    ///</summary>
    [JsonProperty("web_device_id", NullValueHandling = NullValueHandling.Ignore)]
    public string WebDeviceId { get; set; }

    ///<summary>
    /// Email On Follow User Is Enabled? [0 , 1] 
    ///</summary>
    [JsonProperty("email_on_follow_user", NullValueHandling = NullValueHandling.Ignore)]
    public long EmailOnFollowUser { get; set; }

    ///<summary>
    /// Email On Liked Track Is Enabled? [0 , 1] 
    ///</summary>
    [JsonProperty("email_on_liked_track", NullValueHandling = NullValueHandling.Ignore)]
    public long EmailOnLikedTrack { get; set; }

    ///<summary>
    /// Email On Liked Comment Is Enabled? [0 , 1] 
    ///</summary>
    [JsonProperty("email_on_liked_comment", NullValueHandling = NullValueHandling.Ignore)]
    public long EmailOnLikedComment { get; set; }

    /// <summary>
    /// Email On Artist Status Changed Is Enabled? [0 , 1] 
    /// </summary>
    [JsonProperty("email_on_artist_status_changed", NullValueHandling = NullValueHandling.Ignore)]
    public long EmailOnArtistStatusChanged { get; set; }

    ///<summary>
    /// Email On Receipt Status Changed Is Enabled? [0 , 1]
    ///</summary>
    [JsonProperty("email_on_receipt_status_changed", NullValueHandling = NullValueHandling.Ignore)]
    public long EmailOnReceiptStatusChanged { get; set; }

    ///<summary>
    /// Email On New Track Is Enabled? [0 , 1]
    ///</summary>
    [JsonProperty("email_on_new_track", NullValueHandling = NullValueHandling.Ignore)]
    public long EmailOnNewTrack { get; set; }

    ///<summary>
    /// Email On Reviewed Track Is Enabled? [0 , 1]
    ///</summary>
    [JsonProperty("email_on_reviewed_track", NullValueHandling = NullValueHandling.Ignore)]
    public long EmailOnReviewedTrack { get; set; }

    ///<summary>
    /// Two Factor Verification Is Enabled? [0 , 1]
    ///</summary>
    [JsonProperty("two_factor", NullValueHandling = NullValueHandling.Ignore)]
    public long TwoFactor { get; set; }

    ///<summary>
    /// Updating user email
    ///</summary>
    [JsonProperty("new_email", NullValueHandling = NullValueHandling.Ignore)]
    public string NewEmail { get; set; }

    ///<summary>
    /// Two Factor Is Verified? [0 , 1]
    ///</summary>
    [JsonProperty("two_factor_verified", NullValueHandling = NullValueHandling.Ignore)]
    public long TwoFactorVerified { get; set; }

    ///<summary>
    /// New Phone Number
    ///</summary>
    [JsonProperty("new_phone", NullValueHandling = NullValueHandling.Ignore)]
    public string NewPhone { get; set; }

    ///<summary>
    /// User Phone Number
    ///</summary>
    [JsonProperty("phone_number", NullValueHandling = NullValueHandling.Ignore)]
    public string PhoneNumber { get; set; }

    ///<summary>
    /// User Last Login Information 
    ///</summary>
    [JsonProperty("last_login_data", NullValueHandling = NullValueHandling.Ignore)]
    public string LastLoginData { get; set; }

    ///<summary>
    /// Get User Referrer 
    ///</summary>
    [JsonProperty("referrer", NullValueHandling = NullValueHandling.Ignore)]
    public long Referrer { get; set; }

    ///<summary>
    /// Get Referrer Id 
    ///</summary>
    [JsonProperty("ref_user_id", NullValueHandling = NullValueHandling.Ignore)]
    public long RefUserId { get; set; }

    /// <summary>
    /// Original Avatar
    /// </summary> 
    [JsonProperty("or_avatar", NullValueHandling = NullValueHandling.Ignore)]
    public string OrAvatar { get; set; }

    /// <summary>
    /// Original Cover
    /// </summary> 
    [JsonProperty("or_cover", NullValueHandling = NullValueHandling.Ignore)]
    public string OrCover { get; set; }

    /// <summary>
    /// User Url
    /// </summary> 
    [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
    public string Url { get; set; }

    /// <summary>
    /// About Decoded 
    /// </summary> 
    [JsonProperty("about_decoded", NullValueHandling = NullValueHandling.Ignore)]
    public string AboutDecoded { get; set; }

    /// <summary>
    /// Name V 
    /// </summary> 
    [JsonProperty("name_v", NullValueHandling = NullValueHandling.Ignore)]
     public string NameV { get; set; }

    /// <summary>
    /// Country Name 
    /// </summary> 
    [JsonProperty("country_name", NullValueHandling = NullValueHandling.Ignore)]
    public string CountryName { get; set; }

    ///<summary>
    /// Gender Text [Male , Female] 
    ///</summary>
    [JsonProperty("gender_text", NullValueHandling = NullValueHandling.Ignore)]
    public string GenderText { get; set; }

    ////<summary>
    /// Current User Is Following This User 
    ///</summary>
    [JsonProperty("is_following", NullValueHandling = NullValueHandling.Ignore)]
    public string IsFollowing { get; set; }

    ////<summary>
    /// Is Blocked? [True Or False]
    ///</summary>
    [JsonProperty("IsBloked", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsBloked { get; set; }

    ////<summary>
    /// When user imports songs from Audiomack / soundcload [ 0 : Error Or In Process | 1 : Success ]
    ///</summary>
    [JsonProperty("upload_import", NullValueHandling = NullValueHandling.Ignore)]
    public long? UploadImport { get; set; }

    ////<summary>
    /// PayPal Email
    ///</summary>
    [JsonProperty("paypal_email", NullValueHandling = NullValueHandling.Ignore)]
    public string PaypalEmail { get; set; }

    ////<summary>
    /// Upload username verification form
    ///</summary>
    [JsonProperty("info_file", NullValueHandling = NullValueHandling.Ignore)]
    public string InfoFile { get; set; }

    ////<summary>
    /// Email On Comment Replay And Mention Being Enabled? [0 , 1]
    ///</summary>
    [JsonProperty("email_on_comment_replay_mention", NullValueHandling = NullValueHandling.Ignore)]
    public long? EmailOnCommentReplayMention { get; set; }

    ////<summary>
    /// Email On Comment Mention Being Enabled? [0 , 1]
    ///</summary>
    [JsonProperty("email_on_comment_mention", NullValueHandling = NullValueHandling.Ignore)]
    public long? EmailOnCommentMention { get; set; }

    ////<summary>
    /// Time
    ///</summary>
    [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
    public long? Time { get; set; }

    ////<summary>
    /// User Code Sent Time
    ///</summary>
    [JsonProperty("time_code_sent", NullValueHandling = NullValueHandling.Ignore)]
    public long? TimeCodeSent { get; set; }

    ////<summary>
    /// Paystack Payment Reference Id
    ///</summary>
    [JsonProperty("paystack_ref", NullValueHandling = NullValueHandling.Ignore)]
    public string PaystackRef { get; set; }

    ////<summary>
    /// Conversation Relation
    ///</summary>
    [JsonProperty("ConversationId", NullValueHandling = NullValueHandling.Ignore)]
    public long? ConversationId { get; set; }

    ////<summary>
    /// SecurionPay Key
    ///</summary>
    [JsonProperty("securionpay_key", NullValueHandling = NullValueHandling.Ignore)]
    public long? SecurionpayKey { get; set; }

    ////<summary>
    /// Original Wallet
    ///</summary>
    [JsonProperty("org_wallet", NullValueHandling = NullValueHandling.Ignore)]
    public string OrgWallet { get; set; }

    ////<summary>
    /// Wallet Format 
    ///</summary>
    [JsonProperty("wallet_format", NullValueHandling = NullValueHandling.Ignore)]
    public string WalletFormat { get; set; }

    ////<summary>
    /// Cashfree Key
    ///</summary>
    [JsonProperty("cashfree_key", NullValueHandling = NullValueHandling.Ignore)]
    public long? CashfreeKey { get; set; }

    ////<summary>
    /// Yoo Hash
    ///</summary>
    [JsonProperty("yoomoney_hash", NullValueHandling = NullValueHandling.Ignore)]
    public string YoomoneyHash { get; set; }

    ////<summary>
    /// Fortumo Hash
    ///</summary>
    [JsonProperty("fortumo_hash", NullValueHandling = NullValueHandling.Ignore)]
    public string FortumoHash { get; set; }

    ////<summary>
    /// AamarPay Tran Id
    ///</summary>
    [JsonProperty("aamarpay_tran_id", NullValueHandling = NullValueHandling.Ignore)]
    public string AamarpayTranId { get; set; }

    ////<summary>
    /// Ngenius Ref
    ///</summary>
    [JsonProperty("ngenius_ref", NullValueHandling = NullValueHandling.Ignore)]
    public string NgeniusRef { get; set; }

    ////<summary>
    /// Coinbase Hash
    ///</summary>
    [JsonProperty("coinbase_hash", NullValueHandling = NullValueHandling.Ignore)]
    public string CoinbaseHash { get; set; }

    ////<summary>
    /// Coinbase Charge Code
    ///</summary>
    [JsonProperty("coinbase_code", NullValueHandling = NullValueHandling.Ignore)]
    public string CoinbaseCode { get; set; }

    ////<summary>
    /// CoinPayments Txn Id
    ///</summary>
    [JsonProperty("coinpayments_txn_id", NullValueHandling = NullValueHandling.Ignore)]
    public string CoinpaymentsTxnId { get; set; }
    
    ////<summary>
    /// Get User Events 
    ///</summary>
    [JsonProperty("events", NullValueHandling = NullValueHandling.Ignore)]
    public List<EventDataObject> Events { get; set; }

    ////<summary>
    /// Get User Followers 
    ///</summary>
    [JsonProperty("followers", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<UserDataObject>> Followers { get; set; }

    ////<summary>
    /// Get User Followings 
    ///</summary>
    [JsonProperty("following", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<UserDataObject>> Following { get; set; }

    ////<summary>
    /// Get User Albums
    ///</summary>
    [JsonProperty("albums", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<DataAlbumsObject>> Albums { get; set; }

    ////<summary>
    /// Get User Playlists
    ///</summary>
    [JsonProperty("playlists", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<PlaylistDataObject>> Playlists { get; set; }

    ////<summary>
    /// Get User Blocks
    ///</summary>
    [JsonProperty("blocks", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<UserDataObject>> Blocks { get; set; }

    ////<summary>
    /// Get User Favourites
    ///</summary>
    [JsonProperty("favourites", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<SoundDataObject>> Favourites { get; set; }

    ////<summary>
    /// Get User RecentlyPlayed
    ///</summary>
    [JsonProperty("recently_played", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<SoundDataObject>> RecentlyPlayed { get; set; }

    ////<summary>
    /// Get User Liked
    ///</summary>
    [JsonProperty("liked", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<SoundDataObject>> Liked { get; set; }

    ////<summary>
    /// Get User Activities
    ///</summary> 
    [JsonProperty("activities", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<ActivityDataObject>> Activities { get; set; }

    ////<summary>
    /// Get User Latest songs
    ///</summary> 
    [JsonProperty("latestsongs", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<SoundDataObject>> Latestsongs { get; set; }

    ////<summary>
    /// Get User Top songs
    ///</summary> 
    [JsonProperty("top_songs", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<SoundDataObject>> TopSongs { get; set; }

    ////<summary>
    /// Get User Store 
    ///</summary> 
    [JsonProperty("store", NullValueHandling = NullValueHandling.Ignore)]
    public List<List<SoundDataObject>> Store { get; set; }

    ////<summary>
    /// Get User Stations 
    ///</summary> 
    [JsonProperty("stations", NullValueHandling = NullValueHandling.Ignore)]
    public List<SoundDataObject> Stations { get; set; }
}
