/*
 * Animates a dropped reward (gift box, soul or gold) from where it appears to a fixed screen point
 * and credits it on arrival. Init sets the target and amount and starts the first tween. iTween
 * then calls the next step by method name through its oncomplete and onupdate options, so those
 * methods must keep their names. EndOfItweenTwo credits the reward and plays addAnimation, whose
 * end handler from Awake hands the object back to ZombieFactory according to gift type.
 */
using UnityEngine;

public class ZombieGift : MonoBehaviour
{
    public SpriteAnimation addAnimation;

    private ZombieGiftType _giftType;
    private SpriteAnimation _boxSmoke;
    
    private Vector3 _targetPosition;

    private int _amount;
    
    private GameObject _image;
    
    private Vector2 _lastPosition;
    
    private Vector3[] _path = new Vector3[2];

    void Awake()
    {
        _image = transform.Find("Image").gameObject;

        // The gift type is read only when the animation ends, so the value set by the latest Init
        // decides which factory method receives the object.
        addAnimation.delegateSequenceEnd = delegate(string obj) 
        {
            addAnimation.gameObject.SetActive (false);
			                               
            if (_giftType == ZombieGiftType.box)
            {
                ZombieFactory.instance.DestroyGiftBox(gameObject);
            }
            else if (_giftType == ZombieGiftType.Soul)
            {
                ZombieFactory.instance.DestroyZombieSoul(gameObject);
            }
            else
            {
                ZombieFactory.instance.DestroyGiftGold(gameObject);
            }
        };
    }

    public void Init(ZombieGiftType giftType, int amount = 1)
    {
        // An amount of 0 is raised to 1, so a credited reward is never zero.
        if (amount == 0)
        {
            amount = 1;
        }
        switch (giftType)
        {
            case ZombieGiftType.box:
                _targetPosition = new Vector3(285,214,-171);
                break;
            case ZombieGiftType.Soul:
                _targetPosition = new Vector3(-49,216,-171);
                // Soul images scale by amount / 30 clamped to 1..2, so 45 gives 1.5 and 90 or more
                // gives 2. The image is then turned so its up axis points from the target toward
                // the gift.
                float scale = amount/30f;

                if (scale > 2)
                {
                    scale = 2;
                }
                else if (scale < 1)
                {
                    scale = 1;
                }
                _image.transform.up = transform.position - _targetPosition;
                _image.transform.localScale = new Vector3(scale,scale,1f);
                break;
            case ZombieGiftType.gold:
                _targetPosition = new Vector3(186,214,-171);
                break;
        }
        
        _image.SetActive(true);

        _amount = amount;

        Camera2D camera2D = Camera2D.instance;

        float height = camera2D.camera.orthographicSize * 2 / camera2D.height;
        float width = camera2D.camera.orthographicSize * 2 / camera2D.width;

        _giftType = giftType;
        SetPath ();
    }
    
    /// <summary>
    /// Runs on each tween update for souls: it aims the image's up axis at the position stored on
    /// the last update, which is opposite to the travel direction, then stores the current
    /// position.
    /// </summary>
    private void SetDirection ()
    {
        _image.transform.up = new Vector3(_lastPosition.x - _image.transform.position.x,_lastPosition.y - _image.transform.position.y	, 0);
        _lastPosition = new Vector2(_image.transform.position.x, _image.transform.position.y);
    }
    
    /// <summary>
    /// Second leg for boxes and gold: after a 0.3 s pause the object flies to the target at speed
    /// 800 with a pull-back easing.
    /// </summary>
    private void EndOfItweenOne()
    {
        iTween.MoveTo(this.gameObject,iTween.Hash("position",_targetPosition,"delay",0.3f,"easetype",iTween.EaseType.easeInBack,"speed",800,"oncomplete","EndOfItweenTwo"));
    }
    
    /// <summary>
    /// Stops any running tween, swaps the image for the add animation and credits the reward. A box
    /// always adds 1, a soul adds _amount to the special resource, and gold adds _amount coins.
    /// </summary>
    private void EndOfItweenTwo()
    {
        iTween.Stop(this.gameObject);
        _image.SetActive(false);
        addAnimation.gameObject.SetActive(true);
        addAnimation.Play();
        if (_giftType == ZombieGiftType.box)
        {
            GameGlobal.GiftBoxAdd(1);
        }
        else if (_giftType == ZombieGiftType.Soul)
        {
            GameGlobal.SpecialResourceAdd(_amount);
        }
        else
        {
            GameGlobal.GiftCoinAdd(_amount);
        }
		GamingUIControler.GetResource(_amount,_giftType);
    }

    /// <summary>
    /// Souls take a single tween from a random point up to 200 units sideways and 80 units
    /// vertically toward the target. Boxes and gold first bounce 50 units down over 0.8 s, then
    /// continue in EndOfItweenOne. The time value matters only for the bounce, because the soul
    /// tween runs at a fixed speed.
    /// </summary>
    private void SetPath()
    {
        float time = 0.8f;
        if (_giftType == ZombieGiftType.Soul)
        {
            time = 1.5f;
            _path[0] = new Vector3(Random.Range(transform.position.x - 200, transform.position.x + 200), transform.position.y + Random.Range(-80,80), transform.position.z);
            _path[1] = _targetPosition;
            
        }
        else
        {
            time = 0.8f;
            _path[0] = transform.position;
            _path[1] = new Vector3(transform.position.x, transform.position.y - 50,transform.position.z);
        }
        
        if (_giftType == ZombieGiftType.Soul)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("path", _path, "easetype", iTween.EaseType.easeInCubic, "speed", 700, "onupdate", "SetDirection", "oncomplete", "EndOfItweenTwo"));
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("path", _path, "easetype", iTween.EaseType.easeOutBounce, "time",time, "oncomplete", "EndOfItweenOne"));
        }	
    }
}
