namespace com.lantevan.shop
{
    /// <summary>
    /// One purchase receipt sent to the server for checking.
    /// </summary>
    public class VerifyPara
    {
        public string Signature { get; set; }
    }
}
