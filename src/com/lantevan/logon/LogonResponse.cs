using com.lantevan.proto;

namespace com.lantevan.logon
{
    /// <summary>
    /// The server's answer to a login: the account's guid and numeric user id.
    /// </summary>
    public class LogonResponse : Result
    {
        public string Guid { get; set; }
        public int UserId { get; set; }
    }
}
