namespace com.lantevan.Friend
{
    /// <summary>
    /// A friend who plays the game, as the server lists them.
    /// </summary>
    public class FriendInfo
    {
        public string UserId { get; set; }
        public string ImageUrl { get; set; }
    }
}
