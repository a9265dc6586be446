using UnityEngine;

/// <summary>
/// Marks one zombie of a gemini pair; ZombieGeminiControl keeps the two lists.
/// </summary>
public class GeminiComponent : MonoBehaviour
{
}
