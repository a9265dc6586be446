/*
 * Shows an attack effect under an animated parent. The effect stays hidden until a parent sequence
 * whose name contains "Attack" reports middle index 3. It then plays its own animation and hides
 * again when that animation ends. The parent's and its own SpriteAnimation are looked up lazily
 * and cached.
 */
using UnityEngine;

public class ZombieOrangutanAttackEffect : MonoBehaviour
{
    private SpriteAnimation _parentSpriteAnimation;
    private SpriteAnimation parentSpriteAnimation
    {
        get
        {
            if (_parentSpriteAnimation == null)
            {
                _parentSpriteAnimation = transform.parent.GetComponent<SpriteAnimation>();
            }

            return _parentSpriteAnimation;
        }
    }

    private SpriteAnimation _spriteAnimation;
    private SpriteAnimation spriteAnimation
    {
        get
        {
            if (_spriteAnimation == null)
            {
                _spriteAnimation = GetComponent<SpriteAnimation>();
            }

            return _spriteAnimation;
        }
    }


    void OnDestroy()
    {
        // Unsubscribes, so the parent stops calling into this component once it is destroyed.
        parentSpriteAnimation.delegateSequenceMiddle -= MiddleAction;
    }

    void Awake()
    {
        parentSpriteAnimation.delegateSequenceMiddle += MiddleAction;
        spriteAnimation.delegateSequenceEnd = delegate(string obj)
        {
            this.gameObject.SetActive(false);
        };
        // The object starts hidden, but the parent subscription stays in place, so MiddleAction
        // still runs while it is inactive.
        this.gameObject.SetActive(false);
    }
    
    void MiddleAction(int index)
    {
     
   
         if (parentSpriteAnimation.currentSequenceName.Contains("Attack") && index == 3)
         {
             this.gameObject.SetActive(true);
             spriteAnimation.Play();
         }   
        
    }
}
