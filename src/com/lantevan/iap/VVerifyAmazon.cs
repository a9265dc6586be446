namespace com.lantevan.iap
{
    /// <summary>
    /// One Amazon store receipt sent to the server for checking.
    /// </summary>
    public class VVerifyAmazon
    {
        public string ReciptID { get; set; }
        public string UserID { get; set; }
    }
}
