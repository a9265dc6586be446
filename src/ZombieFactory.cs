using UnityEngine;

/// <summary>
/// Makes and removes the battle's missiles, explosions and drops from their prefabs.
/// </summary>
public class ZombieFactory : SingletonMonoBehaviour<ZombieFactory>
{
    private const string PrefabPath = "Local/Prefabs/Zombie/";
    private static readonly string[] GiftPrefabs = { "GiftBox", "ZombieSoul", "GiftGold" };

    private static GameObject Create(string name, Vector3 position)
    {
        GameObject o = (GameObject)Instantiate(PrefabAssetManager.Load(PrefabPath + name, typeof(GameObject)));
        o.transform.position = position;
        return o;
    }

    /// <summary>
    /// A missile launched at (x, y) that flies down at the hero; it is in zombieMissleList until it ends.
    /// </summary>
    public ZombieMissile CreateMissileFront(float x, float y, int index)
    {
        ZombieMissile missile = Create("MissileFront", new Vector3(x, y, -150)).GetComponent<ZombieMissile>();
        missile.Init(index);
        ZombieSystemManager.instance.zombieMissleList.Add(missile);
        missile.delegateEnd = () => { ZombieSystemManager.instance.zombieMissleList.Remove(missile); };
        return missile;
    }

    public void DestroyMissileFront(GameObject missile)
    {
        Destroy(missile);
    }

    public GameObject CreateMissileExplosion()
    {
        return Create("MissileExplosion", Vector3.zero);
    }

    public void DestroyMissileExplosion(GameObject explosion)
    {
        Destroy(explosion);
    }

    /// <summary>
    /// A gift box, soul or gold dropped at (x, y); it flies to its counter.
    /// </summary>
    public ZombieGift CreateGift(ZombieGiftType type, float x, float y, int amount)
    {
        ZombieGift gift = Create(GiftPrefabs[(int)type], new Vector3(x, y, -171)).GetComponent<ZombieGift>();
        gift.Init(type, amount);
        return gift;
    }

    public void DestroyGiftBox(GameObject gift)
    {
        Destroy(gift);
    }

    public void DestroyGiftGold(GameObject gift)
    {
        Destroy(gift);
    }

    public void DestroyZombieSoul(GameObject soul)
    {
        Destroy(soul);
    }
}
