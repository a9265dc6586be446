/*
 * Pulses the alpha of this object's RectMesh between about 0.5 and 1 at 0.35 per second, keeping
 * its colour channels.
 */
using UnityEngine;

public class LightChange : MonoBehaviour
{
    private RectMesh _rectMesh;
    void Awake()
    {
        _rectMesh = GetComponent<RectMesh>();
    }
    float _alpha=1;
    float _alphaSpeed = 0.35f;
    void Update()
    {
        if (_alpha < 0.5f)
        {
            _alphaSpeed =-_alphaSpeed;
        }
        if (_alpha >= 1)
        {
            _alphaSpeed = -_alphaSpeed;
        }
        _rectMesh.Color = new Color(_rectMesh.Color.r, _rectMesh.Color.g, _rectMesh.Color.b, _alpha);
        _alpha +=  _alphaSpeed * Time.deltaTime;
    }

}
