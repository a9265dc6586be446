namespace ENUMS
{
    /// <summary>
    /// Web pages the notices window shows.
    /// </summary>
    public enum URLType
    {
        NoticeUrl = 0,
        HelpUrl = 1
    }
}
