/*
 * Flies a soul along a cubic Bezier from start to target, speeding up each frame, and returns it
 * to ZombieFactory on arrival. The inner control points sit 100 units above the target and start
 * heights, with their x values swapped.
 */
using UnityEngine;

public class ZombieSoul : MonoBehaviour
{
    private Bezier _bezier;
    private float _time;
    private float _timeStep;

    private bool _arriveTarget;

    public void Init(Vector3 startPosition,Vector3 targetPosition)
    {
        _arriveTarget = false;
        _time = 0;
        _timeStep = Time.deltaTime * 0.3f;
        _bezier = new Bezier(startPosition, new Vector3(targetPosition.x,startPosition.y + 100,0), new Vector3(startPosition.x,targetPosition.y+100,0),targetPosition);
    }

    void Move()
    {
        if (!_arriveTarget)
        {
            _timeStep += Time.deltaTime*2/100;
            _time += _timeStep;
            // Clamping to exactly 1 lets the equality check below detect arrival, so the object is
            // handed back on the frame it arrives.
            if (_time >= 1)
            {
                _time = 1;
            }
            transform.position = _bezier.GetPointAtTime(_time);
        }

        if (_time == 1)
        {
            ZombieFactory.instance.DestroyZombieSoul(gameObject);
        }
    }

    void Update ()
    {
        Move();
    }
}
