/*
 * Moves an incoming missile each frame along a straight Bezier toward a random point near the
 * bottom of the screen, resolving it by impact or by being shot down. Init must run before the
 * first Update because Move reads the curve it builds. Dropping below y -200 calls End, which
 * hurts the hero, shakes the background, fires delegateEnd and swaps the missile for an explosion.
 * Hurt instead explodes the missile without hero damage once life reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ZombieMissile : BaseMonoBehaviour
{
    private Vector2 _lastPosition;
    private float _v;
    private int _index;
    
    public Action delegateEnd;
    
    private float speedx = 0.01f;
    private float speedy = 0.01f;
    private Vector3[] _path = new Vector3[3];

    private float _time;
    
    private Bezier _bezier;
    private Vector3 _targetPosition;
    private float deltaTime;

    /// <summary>
    /// Hit points; starting at 1 means a single hit of 1 or more destroys the missile.
    /// </summary>
    private float life = 1;  
    
    public void Init(int index)
    {
        _index = index;
        _v = 800;
        _time = 0;
        deltaTime = Time.deltaTime*0.3f;
        _targetPosition = new Vector3(0,UnityEngine.Random.Range(-160,-200),-160);
        // All three later control points equal the target, so the curve is a straight line from
        // the current position.
        _bezier = new Bezier(transform.position, _targetPosition, _targetPosition,_targetPosition);
    }
	
    void Move()
    {
		if(transform.position.y >= -200)
		{
	        // The step grows every frame, so the missile accelerates: it starts at 0.3 of a
	        // frame's delta time and gains delta time / 100 per frame. Flight ends by position,
	        // not by _time reaching 1.
	        deltaTime += Time.deltaTime/100;
	        SetDirection();
	        _time += deltaTime;
	        transform.position = _bezier.GetPointAtTime(_time);
		}
		else
		{
			End();
		}
    }

    // 设置导弹指向矢量
    public void SetDirection ()
    {
        // The up axis points from the current position back toward last frame's position, which is
        // opposite to the movement.
        gameObject.transform.up = new Vector3(-transform.position.x + _lastPosition.x,-transform.position.y + _lastPosition.y	, 0);
        _v += 100;
		_lastPosition = new Vector2(transform.position.x, transform.position.y);
    }
    
    private void End()
    {	
		GamingUIControler.HeroHurt(5);
		BackgroundController.ShakeSmall();
        if (delegateEnd != null)
        {
            delegateEnd();
        }
        GameObject missileExplosion = ZombieFactory.instance.CreateMissileExplosion();
        missileExplosion.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,this.gameObject.transform.position.z);
        ZombieFactory.instance.DestroyMissileFront(this.gameObject);
        missileExplosion.GetComponent<SpriteAnimation>().delegateSequenceEnd = delegate(string name){
            ZombieFactory.instance.DestroyMissileExplosion(missileExplosion);
        };
    }
    
    /// <summary>
    /// Shot-down path: like End, it swaps in an explosion that removes itself when its animation
    /// finishes. It deals no hero damage and skips delegateEnd, but it also removes the missile
    /// from ZombieSystemManager's list.
    /// </summary>
    private void CreateMissileExplosion ()
    {
        GameObject missileExplosion = ZombieFactory.instance.CreateMissileExplosion();
        missileExplosion.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,this.gameObject.transform.position.z);
        ZombieFactory.instance.DestroyMissileFront(this.gameObject);
        ZombieSystemManager.instance.zombieMissleList.Remove(this);
        missileExplosion.GetComponent<SpriteAnimation>().delegateSequenceEnd = delegate(string name){
            ZombieFactory.instance.DestroyMissileExplosion(missileExplosion);
        };
    }

    public void Hurt(float hurt)
    {
        life -= hurt;
        if(life <= 0){
            
            CreateMissileExplosion ();
        }
    }
	
	private void SetPath (Vector3 startPosition)
    {
        _path[0] = startPosition;
        Vector3 endPosition = new Vector3(UnityEngine.Random.Range(-50, 50),-210, -100);
        _path[1] = new Vector3((startPosition.x+endPosition.x) * 2/3,(startPosition.y+endPosition.y)/2, -100);
        _path[2] = endPosition;
    }
	
    void Update ()
    {
        Move();
    }
}
