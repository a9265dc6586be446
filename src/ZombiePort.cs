/*
 * Defines an empty ScriptableObject type that holds no data and no behaviour.
 */
using UnityEngine;

public class ZombiePort : ScriptableObject {
}
