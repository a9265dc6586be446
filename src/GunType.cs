/// <summary>
/// Every gun by id: region*10000 + position (1 main, 2 sub)*1000 + category*100 + number.
/// An underscore in a name shows as a space.
/// </summary>
public enum GunType
{
    Assault_Rifle = 101101,
    Storm_Rifle = 101102,
    Desert_Hawk = 111101,
    Sand_Viper = 111102,
    Red_Bear = 121101,
    Iron_Wolf = 121102,
    Ghost_Rider = 131101,
    Gold_Rush = 131102,
    Liberty = 141101,
    Eagle_Eye = 141102,
    Vulcan = 102201,
    Pharaoh_Flame = 112201,
    Sun_Torch = 112202,
    Ray_Gun = 112401,
    Frost_Beam = 122401,
    Dragon_Breath = 132201,
    Hell_Fire = 132202,
    Photon_Lance = 132401,
    Star_Laser = 142401
}
