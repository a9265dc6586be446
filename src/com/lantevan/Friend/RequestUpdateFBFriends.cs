using System.Collections.Generic;

namespace com.lantevan.Friend
{
    /// <summary>
    /// The player's Facebook friends sent to the server; entry i of each list is the same friend.
    /// </summary>
    public class RequestUpdateFBFriends
    {
        public List<string> ImageUrls { get; set; }
        public List<string> NickNames { get; set; }
        public List<string> FbIDs { get; set; }
    }
}
