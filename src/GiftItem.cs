/// <summary>
/// A gift the web server lists in NoticeAndActivityData.giftList.
/// </summary>
public class GiftItem
{
}
