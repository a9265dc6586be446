/// <summary>
/// Achievement ids from 1 in ACHEIVEMENT_NAME order; the value is the key into
/// UserInformation.achievementList.
/// </summary>
public enum AchievementType
{
    KillZombie = 1,
    KillWithFlameGun = 2,
    KillFlyingZombie = 3,
    KillWithLaserGun = 4,
    UpgradeWeapon = 5,
    UseTankSkill = 6,
    UseDevice = 7,
    KillDogZombie = 8,
    KillCowboyZombie = 9,
    KillPirateZombie = 10,
    FinishComboMission = 11
}
