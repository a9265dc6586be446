/*
 * Drives a four-page picker in which left and right arrow buttons step a page index between 0 and
 * 3. Each step redraws an icon, a title image and three text fields for that index. Child objects
 * are found by name under this transform, mostly through lazily cached properties. The Start
 * button stores the current index in GameGlobal.registerImageIndex and then invokes
 * delegateStartGame, which the owner has to assign before the player presses it.
 */
using UnityEngine;

public class ChooseHeroType : MonoBehaviour
{
    private ImageSwitch _icon;
    private ImageSwitch _title;

    private NativeTextSprite _text1;
    private NativeTextSprite _text2;
    private NativeTextSprite _text3;
    private NativeTextSprite _titleText;

    private BaseButton _arrowLeft;
    private BaseButton _arrowRight;
    private BaseButton _start;

    /// <summary>
    /// Assigned by the owner. While it is null, pressing Start only plays the sound and stores the
    /// index.
    /// </summary>
    public System.Action delegateStartGame = null;

    /// <summary>
    /// Current page. It stays within 0..3 because ArrowControl hides the left arrow at 0 and the
    /// right arrow at 3. The same value indexes the text arrays and the image switches.
    /// </summary>
    private int _index;

    /// <summary>
    /// Third-line text per page, with one entry for each of the four pages. Its length matches the
    /// 0..3 page range.
    /// </summary>
    private string[] _text3String = new string[4] {" ", " ", " ", " "};

    private void Awake()
    {
        _titleText = transform.Find("Text").GetComponent<NativeTextSprite>();
        _titleText.text = StaticData.textSettings.CHOOSE_METHOD;
        // Draws page 0 directly, because _index is still at its default of 0. InitArrows makes the
        // same assumption when it sets the first arrow visibility.
        SetInfo(0);
        InitArrows();

        startButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NEXT_BUTTON;
        // The index is saved before the callback runs, so whatever the callback opens can already
        // read the chosen page from GameGlobal.
        startButton.delegateUpEvent = () =>
            {
                SoundManager.GetInstance().Play("button");
                GameGlobal.registerImageIndex = _index;

                if (delegateStartGame != null)
                {
                    delegateStartGame();
                }
            };
    }

    /// <summary>
    /// Switches whether Start reacts to touch through its TouchableObject. The button stays visible
    /// either way.
    /// </summary>
    public void SetStartGameButtonTouch(bool isTouchable)
    {
        startButton.GetComponent<TouchableObject>().isTouchAble = isTouchable;
    }

    /// <summary>
    /// Lazy lookup: the child named Icon is found on first access and then cached. The properties
    /// below repeat this pattern, each for its own child name.
    /// </summary>
    private ImageSwitch icon
    {
        get
        {
            if (_icon == null)
            {
                _icon = transform.Find("Icon").GetComponent<ImageSwitch>();
            }
            return _icon;
        }
    }

    private ImageSwitch title
    {
        get
        {
            if (_title == null)
            {
                _title = transform.Find("Title").GetComponent<ImageSwitch>();
            }
            return _title;
        }
    }

    private NativeTextSprite text1
    {
        get
        {
            if (_text1 == null)
            {
                _text1 = transform.Find("Text1").GetComponent<NativeTextSprite>();
            }
            return _text1;
        }
    }

    private NativeTextSprite text2
    {
        get
        {
            if (_text2 == null)
            {
                _text2 = transform.Find("Text2").GetComponent<NativeTextSprite>();
            }
            return _text2;
        }
    }

    private NativeTextSprite text3
    {
        get
        {
            if (_text3 == null)
            {
                _text3 = transform.Find("Text3").GetComponent<NativeTextSprite>();
            }
            return _text3;
        }
    }

    private BaseButton startButton
    {
        get
        {
            if (_start == null)
            {
                _start = transform.Find("StartButton").GetComponent<BaseButton>();
            }
            return _start;
        }
    }

    private void SetIcon(int index)
    {
        icon.SetImage(index);
    }

    private void SetTitle(int index)
    {
        title.SetImage(index);
    }

    private void SetText1(int index)
    {
        text1.text = StaticData.textSettings.TITLE_NAME_ARRAY[index];
    }

    private void SetText2(int index)
    {
        text2.text = StaticData.textSettings.TITLE_DES_ARRAY[index];
        // The helper is called after the text is assigned, so it works on this page's description.
        // SetText3 does the same with 440.
        AnimationForCoroutine.GetPlusStringByTotal(text2, 240);
    }

    private void SetText3(int index)
    {
        text3.text = _text3String[index];
        AnimationForCoroutine.GetPlusStringByTotal(text3, 440);
    }

    private void InitArrows()
    {
        _arrowLeft = transform.Find("LeftArrow").GetComponent<BaseButton>();
        _arrowRight = transform.Find("RightArrow").GetComponent<BaseButton>();

        // At start only the right arrow shows, since page 0 has no previous page.
        if (_index == 0)
        {
            _arrowLeft.gameObject.SetActive(false);
            _arrowRight.gameObject.SetActive(true);
        }

        // The handlers change _index without a bounds check. The range holds only because
        // ArrowControl hides the arrow that would step outside 0..3.
        _arrowLeft.delegateUpEvent = () =>
            {
                _index--;
                ArrowControl();
            };

        _arrowRight.delegateUpEvent = () =>
            {
                _index++;

                ArrowControl();
            };
    }

    private void SetInfo(int index)
    {
        SetIcon(index);
        SetTitle(index);
        SetText1(index);
        SetText2(index);
        SetText3(index);
    }

    /// <summary>
    /// Redraws the page, then fixes the arrows. For example, stepping right from 2 to 3 draws page
    /// 3, reactivates the left arrow if it was hidden, and hides the right arrow.
    /// </summary>
    private void ArrowControl()
    {
        SetInfo(_index);

        if (_index == 0)
        {
            _arrowLeft.gameObject.SetActive(false);
        }
        else
        {
            if (!_arrowLeft.gameObject.activeSelf)
            {
                _arrowLeft.gameObject.SetActive(true);
            }
        }

        if (_index == 3)
        {
            _arrowRight.gameObject.SetActive(false);
        }
        else
        {
            if (!_arrowRight.gameObject.activeSelf)
            {
                _arrowRight.gameObject.SetActive(true);
            }
        }
    }
}
