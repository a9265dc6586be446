/*
 * Turns touches on an aiming dial into a rotation of the hero's body and a directional animation,
 * and starts and stops the hero's gun from a fire button. Angles are measured with Vector2.Angle
 * from the positive x axis around _circleCenter. DownEvent sets _currentAngle absolutely from the
 * touch, and MoveEvent adds to it from the change between the last and current touch. RotateHero
 * clamps the angle to ±75, applies it and picks the animation sequence. UpEvent resets the dial
 * visuals and the idle animation. Start also runs tutorial coroutines that hide the controls and
 * change the time scale.
 */
using UnityEngine;
using System;
using System.Collections;
using GAF.Core;

public class GamingFiringControler : BaseMonoBehaviour
{
    /// <summary>
    /// Degrees of dial arc that map onto 180 degrees of aim in DownEvent and MoveEvent.
    /// </summary>
    private const int _angleRange = 50;

    public Hero hero;
    private SpriteAnimation _heroAnimation;

    private bool _isFingerDown = false;

    /// <summary>
    /// Stays false here, so the dial mode is used: the direction button and half circle are
    /// visible, and MoveEvent scales by angle rather than by drag distance.
    /// </summary>
    private bool _lineOp = false;

    public GameObject tutorialArrow;

    public Sprite directionButton;
    public TextureRegion[] opTexures;
    public GameObject directionUI;
    public GameObject circlePosition;
    public Sprite halfCircle;
    public GameObject centerWrapper;
    private float _currentAngle;
    private float _targetAngle;
    private float _skillRotateAngle;

    private float _beginAngle = 35;
    private float _angleRate = 1f;
    private Vector2 _circleCenter = new Vector2(-365f, -315f);

    private bool _inControl = true;

    public TouchableObject fireButton;
    public TouchableObject fireButtonImage;
    private Vector2 _lastDeltaPos = Vector2.zero;

    private float _maxAngle = 75;
    void Start()
    {
        // Sets the touch area of this controller to 850 by 1000 units.
        touchableObject.rectangle.Size = new Vector2(850, 1000);

        fireButtonImage.GetComponent<BaseButton>().ignoreDownUpEvent = true;
        directionButton.gameObject.SetActive(!_lineOp);
        halfCircle.gameObject.SetActive(!_lineOp);

        fireButton.SetDownEvent(delegate
        {
            hero.currentGun.Fire();
            _isFingerDown = true;
            fireButtonImage.GetComponent<BaseButton>().SetImage(true);
            return false;
        });


        fireButton.SetUpEvent(delegate()
        {
            hero.currentGun.StopFire();
            fireButtonImage.GetComponent<BaseButton>().SetImage(false);
            _isFingerDown = false;
        });

        touchableObject.SetDownEvent(delegate (TouchWrapper w)
        {
            DownEvent(w.position);
        });

        touchableObject.SetMoveEvent(delegate (TouchWrapper w)
        {
            // Any exception during a drag releases the aim through UpEvent instead of leaving the
            // dial highlighted.
            try
            {
                MoveEvent(w);
            }
            catch (Exception e)
            {
                UpEvent();
                Debug.Log(e);
            }
        });

        touchableObject.SetUpEvent(delegate (TouchWrapper w)
        {
            UpEvent();
        });

        



        hero.body.setSequence("idle_3", true);
        hero.body.setAnimationWrapMode(GAF.Core.GAFWrapMode.Loop);

        StartCoroutine(ShowTutorial());

        StartCoroutine(ShowEnergyTutorial());
    }

    /// <summary>
    /// Only runs at tutorial step 1. It hides the controls and, after 1 s, shows the fire button
    /// and switches time scale off. The prompt's callback turns time back on and chains into
    /// ShowDirectionTuto.
    /// </summary>
    IEnumerator ShowTutorial()
    {
        if (TutorialsControler.GetCurrentStep() == 1)
        {
            touchableObject.isTouchAble = false;
            fireButtonImage.gameObject.SetActive(false);
            halfCircle.gameObject.SetActive(false);
            directionUI.SetActive(false);

            yield return new WaitForSeconds(1f);
            fireButtonImage.gameObject.SetActive(true);
            GameGlobal.SetTimeScale(false);
            TutorialsControler.ShowSmallTutorial(1, 0, PersonType.COMMANDER, fireButtonImage.rectangle, () =>
            {
                GameGlobal.SetTimeScale(true);

                StartCoroutine(ShowDirectionTuto());
            }, true);
        }
        
    }

    IEnumerator ShowEnergyTutorial()
    {
        // After 10 s this prompt is requested in every battle, not only at step 1.
        yield return new WaitForSeconds(10);
        TutorialsControler.ShowSimpleTutorial(5, 1, PersonType.COMMANDER, null, () =>
        {
            GameGlobal.SetTimeScale(true);
        });
    }

    IEnumerator ShowDirectionTuto()
    {
        yield return new WaitForSeconds(2f);
        GameGlobal.SetTimeScale(false);
        halfCircle.gameObject.SetActive(true);
        directionUI.SetActive(true);
        GameGlobal.SetTimeScale(false);
        touchableObject.isTouchAble = true;
        tutorialArrow.SetActive(true);
        TutorialsControler.ShowSmallTutorial(1, 1, PersonType.COMMANDER, directionButton.rectangle, () =>
        {
            tutorialArrow.SetActive(false);
            GameGlobal.SetTimeScale(true);
        }, true);
    }


    private void DownEvent(Vector2 p)
    {
        var newAngle = Vector2.Angle(new Vector2(1, 0), p - _circleCenter);
        var angle = newAngle - _beginAngle;
        if (!_lineOp)
        {
            // Maps the touch angle to an aim angle. 35 degrees maps to -90, 60 degrees to 0, and
            // 85 degrees to +90, then RotateHero clamps the result to ±75.
            _currentAngle = angle * 180 / _angleRange  - 90;
        }
        ShowDirection(p);
        RotateHero(p);
    }

    private float _SkillRotateLimit
    {
        get
        {
            // Caps each skill-time correction at 50 degrees per second, scaled by frame time.
            return 50f * Time.deltaTime;
        }
    }
    private void MoveEvent(TouchWrapper w)
    {
        // Dragging past x = 200 releases the aim.
        if (w.position.x > 200)
        {
            UpEvent();
            return;
        }
         
        ShowDirection(w.position);

        var newAngle = Vector2.Angle(new Vector2(1, 0), w.position - _circleCenter);

        var deltaAngle = newAngle - Vector2.Angle(new Vector2(1, 0), w.lastPosition - _circleCenter);

        var dragDistance = Vector2.Distance(w.position, w.lastPosition) * 2;
        if (w.deltaPosition.x - w.deltaPosition.y > 0)
        {
            dragDistance = -dragDistance;
        }


        var addValue = deltaAngle * 2;

        if (_lineOp)
        {
            addValue = dragDistance;
        }
        else
        {
            // In dial mode 1 degree of finger movement becomes 3.6 degrees of aim, so a 5 degree
            // change adds 18.
            addValue = deltaAngle * 2 * 90 / _angleRange;
        }
        if (ComboViewer.duringSkillTime)
        {
            // During skill time, small inputs of at most 1 degree are replaced by a step that
            // moves _targetAngle toward _currentAngle, capped at _SkillRotateLimit per frame.
            // Larger inputs move the target by 40% of the input.
            _skillRotateAngle = 0.4f * addValue;

            if (Mathf.Abs(_skillRotateAngle) <= 1)
            {
                if (_targetAngle > _currentAngle)
                {
                    _skillRotateAngle = _targetAngle - _currentAngle > _SkillRotateLimit ? -_SkillRotateLimit : _currentAngle - _targetAngle;
                }
                else
                {
                    _skillRotateAngle = _currentAngle - _targetAngle > _SkillRotateLimit ? _SkillRotateLimit : _currentAngle - _targetAngle;
                }
                
                
            }
            
            
            
            
            _angleRate = 1;
        }
        else
        {
            // Damps turning toward the edges: the rate is 1 at 0 degrees and 0.3 at ±75 degrees.
            _angleRate = 1 - 0.7f * Mathf.Abs(_currentAngle) / _maxAngle;
        }

        _currentAngle += addValue * _angleRate;

        RotateHero(w.position);
        _lastDeltaPos = w.deltaPosition;
    }

    void ShowDirection(Vector2 p)
    {
        // Hysteresis: beyond 300 the button follows the finger, within 250 it snaps back to the
        // dial centre, and in between it keeps its previous mode.
        float distance = Vector2.Distance(_circleCenter, p);
        if (distance > 300)
        {
            _inControl = false;
            
        }
        else if (distance < 250)
        {
            _inControl = true;

        }

        if (_lineOp)
        {
            _inControl = false;
        }

        directionButton.SetImageRegion(opTexures[1]);
        try
        {
            if (halfCircle.gameObject != null)
            {
                halfCircle.meshWrapper.Color = 
                    new Color(255f / 255f, 173f / 255f, 0f, 0.9f);
            }
            else
            {
                Debug.LogError(halfCircle == null);
            }

            if (!_inControl)
            {
                directionButton.transform.parent = directionUI.transform;
                directionButton.Position = p;

            }
            else
            {
                directionButton.transform.parent = centerWrapper.transform;
                directionButton.transform.position = circlePosition.transform.position;
            }
            directionButton.transform.eulerAngles = Vector3.zero;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            UpEvent();
        }
    }
    private static string animationName = "idle";

    /// <summary>
    /// The prefix is static, so it is shared by every controller. UpEvent resets it to "idle".
    /// </summary>
    public static void SetHeroAnimation(bool isFiring)
    {
        if(isFiring)
        {
            animationName = "attack";
        }
        else
        {
            animationName = "idle";
        }
    }

 




    private void RotateHero(Vector2 p)
    {
        
        try
        {
            var newAngle = Vector2.Angle(p - _circleCenter, new Vector2(1, 0));
            // The dial graphic is rotated by the touch angle minus 60, so a touch at 60 degrees
            // leaves it unrotated.
            var angle = newAngle - _beginAngle - 25;
           
            centerWrapper.transform.eulerAngles = new Vector3(0, 0, angle);

            if (_currentAngle < -_maxAngle)
            {
                _currentAngle = -_maxAngle;
            }
            else if (_currentAngle > _maxAngle)
            {
                _currentAngle = _maxAngle;
            }

            var heroAngle = _currentAngle;

            if (ComboViewer.duringSkillTime)
            {
                _targetAngle += _skillRotateAngle;

                // During skill time the body follows _targetAngle instead of the clamped
                // _currentAngle; _targetAngle itself is not clamped.
                heroAngle = _targetAngle * _angleRate;

            }
            hero.bodyWrapper.transform.eulerAngles = new Vector3(0, 0, heroAngle);
            PlayHeroAnimation(heroAngle);
        }
        catch (Exception e)
        {
            
            Debug.Log(e);
            UpEvent();
            
        }
        
    }

    void UpEvent()
    {
        directionButton.SetImageRegion(opTexures[0]);
        halfCircle.meshWrapper.Color = new Color(0, 153f / 255, 191f / 255, 0.7f);
        if (!_lineOp)
        {
            directionButton.transform.position = circlePosition.transform.position;
        }
        animationName = "idle";
        PlayHeroAnimation(_currentAngle);
    }

    /// <summary>
    /// Splits the angle into five 36 degree bands: below -54 gives suffix _5, and 54 or more gives
    /// _1. For example, 30 degrees with the idle prefix plays "idle_2". Start's "idle_3" is the
    /// centre band.
    /// </summary>
    void PlayHeroAnimation(float heroAngle)
    {
        if (heroAngle < -54)
        {
            hero.body.setSequence(animationName + "_5", true);
        }
        else if (heroAngle < -18)
        {
            hero.body.setSequence(animationName + "_4", true);
        }
        else if (heroAngle < 18)
        {
            hero.body.setSequence(animationName + "_3", true);
        }
        else if (heroAngle < 54)
        {
            hero.body.setSequence(animationName + "_2", true);
        }
        else
        {
            hero.body.setSequence(animationName + "_1", true);
        }
    }
}
