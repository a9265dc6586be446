using GAF.Core;
using UnityEngine;

/// <summary>
/// The hero in battle: the gun in hand, the body's animation clip and the wrapper turned to aim.
/// </summary>
public class Hero : MonoBehaviour
{
    public Gun currentGun;
    public GAFMovieClip body;
    public GameObject bodyWrapper;
}
