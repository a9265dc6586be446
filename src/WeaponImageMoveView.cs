using UnityEngine;
using System;

/// <summary>
/// 武器商店武器大图移动
/// </summary>
public class WeaponImageMoveView : BaseMonoBehaviour
{

    public GameObject bg;
    public int deltaX = 10;
    private float _direction = 1;
    private int _delta = 1;
    public bool play = true;
    private float _drift = 0.5f;

    void Awake()
    {
    }

    void FixedUpdate()
    {
        // Bobs the image vertically between -deltaX and deltaX; _direction eases between -1 and 1
        // in steps of 0.1 so direction changes smoothly.
        if (!play)
            return;
        if (transform.localPosition.y > deltaX)
        {
            if (_direction <= -0.9)
            {
                _direction = -1;
            }
            else _direction -= 0.1f;

        }
        else if (transform.localPosition.y < -deltaX)
        {
            // At each bottom turn, once, the horizontal drift factor gets a new size between 0.3
            // and 0.8 and flips sign, so the sideways drift alternates.
            if (_direction >= 0.9)
            {
                if (_direction < 1)
                {
                    if (_drift > 0)
                        _drift = UnityEngine.Random.Range(0.3f, 0.8f);
                    else
                        _drift = UnityEngine.Random.Range(-0.8f, -0.3f);
                    _drift = -_drift;
                }
                _direction = 1;
            }
            else _direction += 0.1f;
        }
        // Step per fixed update is 0.1 times _direction in y and that times _drift in x; for
        // example _direction 1 and _drift 0.5 give (0.05, 0.1).
        transform.localPosition += new Vector3(_direction * 0.1f * _drift, _direction * 0.1f, 0);
    }
}
