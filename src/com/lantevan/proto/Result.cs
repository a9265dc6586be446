namespace com.lantevan.proto
{
    /// <summary>
    /// The common part of every server answer.
    /// </summary>
    public class Result
    {
        public bool Ok { get; set; }
    }
}
