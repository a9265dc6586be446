namespace com.lantevan.autoupdate
{
    /// <summary>
    /// A special activity the server publishes: its rate applies while it runs.
    /// </summary>
    public class Activity
    {
        public int Id { get; set; }
        public float Percent { get; set; }
    }
}
