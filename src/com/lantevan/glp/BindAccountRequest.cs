using com.lantevan.Friend;

namespace com.lantevan.glp
{
    /// <summary>
    /// Binds a Facebook (or Google) account to the player's guid, with the account's friends.
    /// </summary>
    public class BindAccountRequest
    {
        public string Guid { get; set; }
        public string AccountId { get; set; }
        public bool Facebook { get; set; }
        public RequestUpdateFBFriends Friends { get; set; }
    }
}
