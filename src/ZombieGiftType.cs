/// <summary>
/// Drops a killed zombie leaves: a gift box, a soul (special resource) or gold.
/// </summary>
public enum ZombieGiftType
{
    box = 0,
    Soul = 1,
    gold = 2
}
