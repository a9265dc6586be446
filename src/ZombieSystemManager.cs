using System.Collections.Generic;

/// <summary>
/// The battle's zombie side; holds the missiles in flight.
/// </summary>
public class ZombieSystemManager : SingletonMonoBehaviour<ZombieSystemManager>
{
    public List<ZombieMissile> zombieMissleList = new List<ZombieMissile>();
}
