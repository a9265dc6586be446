/// <summary>
/// Tutorial speakers, in PERSON_TYPE_ARRAY order.
/// </summary>
public enum PersonType
{
    COMMANDER = 0,
    SCIENTIST = 1,
    SHOPGIRL = 2,
    SERGEANT = 3,
    CASINOGIRL = 4
}
