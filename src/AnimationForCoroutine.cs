using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Coroutines for UI effects, and text wrapping.
/// </summary>
public static class AnimationForCoroutine
{
    /// <summary>
    /// Fades every RectMesh under target (itself included) from one alpha to another.
    /// </summary>
    public static IEnumerator RectMeshFadeIn(Transform target, float time, float from = 0, float to = 1)
    {
        return Fade(target.GetComponentsInChildren<RectMesh>(), time, from, to);
    }

    public static IEnumerator RectMeshFadeOut(Transform target, float time, float from = 1, float to = 0)
    {
        return Fade(target.GetComponentsInChildren<RectMesh>(), time, from, to);
    }

    public static IEnumerator Fade(RectMesh[] meshes, float time, float from, float to)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            SetAlpha(meshes, Mathf.Lerp(from, to, t / time));
            yield return null;
        }
        SetAlpha(meshes, to);
    }

    /// <summary>
    /// The star shrinks from scale times its size to its size while fading in.
    /// </summary>
    public static IEnumerator StarFlashIn(GameObject star, float scale, float time)
    {
        Vector3 size = star.transform.localScale;
        RectMesh[] meshes = star.GetComponentsInChildren<RectMesh>();
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            star.transform.localScale = size * Mathf.Lerp(scale, 1, t / time);
            SetAlpha(meshes, t / time);
            yield return null;
        }
        star.transform.localScale = size;
        SetAlpha(meshes, 1);
    }

    /// <summary>
    /// Breaks the label's text at spaces into lines no wider than total units; a character is
    /// half the font size wide.
    /// </summary>
    public static void GetPlusStringByTotal(NativeTextSprite label, float total)
    {
        int perLine = Mathf.Max(1, (int)(total * 2 / label.fontSize));
        string[] lines = label.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = Wrap(lines[i], perLine);
        }
        label.text = string.Join("\n", lines);
    }

    private static string Wrap(string line, int perLine)
    {
        StringBuilder sb = new StringBuilder();
        int length = 0;
        foreach (string word in line.Split(' '))
        {
            if (length > 0 && length + 1 + word.Length > perLine)
            {
                sb.Append('\n');
                length = 0;
            }
            else if (length > 0)
            {
                sb.Append(' ');
                length++;
            }
            sb.Append(word);
            length += word.Length;
        }
        return sb.ToString();
    }

    private static void SetAlpha(RectMesh[] meshes, float alpha)
    {
        foreach (RectMesh mesh in meshes)
        {
            ColorChange.ChangeSpriteAlpha(mesh, alpha);
        }
    }
}
