/*
 * Shakes the battle background by moving it to random offsets around its resting position for a
 * short time, then puts it back there.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Battle background; shakes when the hero is hit.
/// </summary>
public class BackgroundController : SingletonMonoBehaviour<BackgroundController>
{
    public static void ShakeSmall()
    {
        // A shake cut short here leaves _shaking true, so the next Shake keeps the saved origin
        // rather than saving a shaken position.
        instance.StopAllCoroutines();
        instance.StartCoroutine(instance.Shake(6f, 0.3f));
    }

    private Vector3 _origin;
    private bool _shaking;

    private IEnumerator Shake(float amount, float time)
    {
        if (!_shaking)
        {
            _origin = transform.localPosition;
        }
        _shaking = true;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            // When started from ShakeSmall, each offset is up to 6 units each way in x and y, for
            // 0.3 seconds.
            transform.localPosition = _origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
            yield return null;
        }
        transform.localPosition = _origin;
        _shaking = false;
    }
}
