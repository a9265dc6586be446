using System.Collections.Generic;
using com.lantevan.proto;

namespace com.lantevan.shop
{
    /// <summary>
    /// The server's answer to a receipt check: one entry a receipt, true when it is valid.
    /// </summary>
    public class VerifyResult : Result
    {
        public List<bool> Valid { get; set; }
    }
}
