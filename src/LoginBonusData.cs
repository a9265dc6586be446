/*
 * Reads the login calendar table only on the first access to logonBonus. It builds a dictionary
 * keyed by day, and every later read returns that same dictionary.
 */
using System.Collections.Generic;
using com.lantevan.shop;

/// <summary>
/// The 30-day login calendar, Data/LoginBonusData/LogonBonus: day, CommodityType name, amount.
/// </summary>
public class LoginBonusData
{
    private static Dictionary<int, LogonBonusDataUnit> _logonBonus;

    /// <summary>
    /// Keyed by day, 1 to 30.
    /// </summary>
    public static Dictionary<int, LogonBonusDataUnit> logonBonus
    {
        get
        {
            if (_logonBonus == null)
            {
                _logonBonus = new Dictionary<int, LogonBonusDataUnit>();
                foreach (string[] datas in DataTable.Read("Data/LoginBonusData/LogonBonus"))
                {
                    LogonBonusDataUnit data = new LogonBonusDataUnit();
                    data.day = int.Parse(datas[0]);
                    // Column 1 holds a CommodityType name or number, and only its integer value is
                    // stored. An unknown name throws here, and so does a bad number in columns 0
                    // or 2.
                    data.bonusId = (int)System.Enum.Parse(typeof(CommodityType), datas[1]);
                    data.amount = int.Parse(datas[2]);
                    // A repeated day throws. Because _logonBonus is already set, a later read
                    // returns only the rows added up to that point.
                    _logonBonus.Add(data.day, data);
                }
            }
            return _logonBonus;
        }
    }
}
