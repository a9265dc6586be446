using UnityEngine;

/// <summary>
/// Combo counter of a battle: the highest combo and whether the combo skill is running.
/// </summary>
public class ComboViewer : MonoBehaviour
{
    public static int maxComboCnt;
    public static bool duringSkillTime;

    void Awake()
    {
        maxComboCnt = 0;
        duringSkillTime = false;
    }
}
