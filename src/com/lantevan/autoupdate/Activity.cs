namespace com.lantevan.autoupdate
{
    /// <summary>
    /// A special activity the server publishes; NoticeAndActivityData keeps them in activityList.
    /// </summary>
    public class Activity
    {
    }
}
