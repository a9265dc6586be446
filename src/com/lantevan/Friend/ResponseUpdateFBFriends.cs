using System.Collections.Generic;
using com.lantevan.proto;

namespace com.lantevan.Friend
{
    /// <summary>
    /// The server's answer to a bind or friends update: the friends who play the game.
    /// </summary>
    public class ResponseUpdateFBFriends : Result
    {
        public List<FriendInfo> Friends { get; set; }
    }
}
