/// <summary>
/// Analytics events; each one is printed and written to the game log.
/// </summary>
public static class DataAnalysis
{
    public static void ClickOfferwall(string clickPlace)
    {
        Send("ClickOfferwall", clickPlace);
    }

    public static void ClickPakageBuy()
    {
        Send("ClickPakageBuy", string.Empty);
    }

    public static void ClickPay(int index)
    {
        Send("ClickPay", index.ToString());
    }

    public static void IAPFinish(int payIndex)
    {
        // The value is the pay index, a space, then IAPHelper.iapEvent at that index; for example,
        // index 3 gives "3 " followed by entry 3.
        Send("IAPFinish", payIndex + " " + IAPHelper.iapEvent[payIndex]);
    }

    public static void PayFailed(string reason)
    {
        Send("PayFailed", reason);
    }

    /// <summary>
    /// All five events go through here and are only written with Log.Normal, with the event name
    /// and value joined by spaces.
    /// </summary>
    private static void Send(string eventName, string value)
    {
        Log.Normal("DataAnalysis event: " + eventName + " " + value);
    }
}
