using UnityEngine;

/// <summary>
/// The hero's gun: while fired it shoots at its fire rate (shots a second) along its up axis;
/// a shot hurts the first zombie missile on that line or counts as a miss.
/// </summary>
public class Gun : MonoBehaviour
{
    private const float HitRadius = 40f;

    public int gunId;

    private bool _firing;
    private float _nextShot;

    public void Fire()
    {
        _firing = true;
        GamingFiringControler.SetHeroAnimation(true);
    }

    public void StopFire()
    {
        _firing = false;
        GamingFiringControler.SetHeroAnimation(false);
    }

    void Update()
    {
        _nextShot -= Time.deltaTime;
        if (!_firing || _nextShot > 0)
        {
            return;
        }
        int id = gunId != 0 ? gunId : UserInformation.mainGunId;
        GunBaseData data = GunDataSettings.GetGunData(id);
        int[] levels = UserInformation.GetGunLevel(id);
        _nextShot = 1f / data.GetProValue(GunProperty.Fire_Rate, levels);
        GameGlobal.bulletAmount++;
        Vector2 dir = transform.up;
        foreach (ZombieMissile missile in ZombieSystemManager.instance.zombieMissleList)
        {
            Vector2 to = missile.transform.position - transform.position;
            float along = Vector2.Dot(to, dir);
            if (along > 0 && (to - dir * along).magnitude < HitRadius)
            {
                missile.Hurt(data.GetProValue(GunProperty.Damage, levels));
                return;
            }
        }
        GameGlobal.missAmount++;
    }
}
