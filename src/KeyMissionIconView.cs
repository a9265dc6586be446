using UnityEngine;

/// <summary>
/// Key mission icon of a region map: the region's key zombie, which pulses while the key
/// mission is selected.
/// </summary>
public class KeyMissionIconView : MonoBehaviour
{
    public Sprite zombie;
    public TextureRegion[] zombieTexs;

    private bool _selected;

    public void SetRegion(int region)
    {
        zombie.SetImageRegion(zombieTexs[region - 10]);
    }

    public void SetState(bool selected)
    {
        _selected = selected;
        if (!selected)
        {
            zombie.transform.localScale = Vector3.one;
        }
    }

    void Update()
    {
        if (_selected)
        {
            float s = 1f + 0.08f * Mathf.Sin(Time.time * 6f);
            zombie.transform.localScale = new Vector3(s, s, 1f);
        }
    }
}
