using System;
using UnityEngine;

/// <summary>
/// Tutorial steps from 1, kept in PlayerPrefs. A hint is asked for by step and sub-step and shows
/// only while that step is the current one: the person and an arrow at the target; touching the
/// target closes it and runs the callback.
/// </summary>
public class TutorialsControler : MonoBehaviour
{
    private const string StepKey = "tutorialStep";

    public GameObject arrow;
    public Sprite person;
    public TextureRegion[] personTexs;
    public NativeTextSprite text;
    public TouchableObject mask;

    private static TutorialsControler _instance;
    private Rectangle _target;
    private Action _onDone;
    private bool _blockOthers;

    private static TutorialsControler instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/Tutorial", typeof(GameObject)))).GetComponent<TutorialsControler>();
                _instance.gameObject.SetActive(false);
            }
            return _instance;
        }
    }

    void Awake()
    {
        transform.position = new Vector3(0, 0, -500);
        mask.SetDownEvent((TouchWrapper w) =>
        {
            if (_target == null || _target.Contains(w.position))
            {
                Close();
                return false;
            }
            return _blockOthers;
        });
    }

    public static int GetCurrentStep()
    {
        return PlayerPrefs.GetInt(StepKey, 1);
    }

    public static void SetStep(int step)
    {
        PlayerPrefs.SetInt(StepKey, step);
        PlayerPrefs.Save();
    }

    public static void NextStep()
    {
        SetStep(GetCurrentStep() + 1);
    }

    /// <summary>
    /// Points at target; with blockOthers the rest of the screen takes no touches meanwhile.
    /// </summary>
    public static void ShowSmallTutorial(int step, int subStep, PersonType personType, Rectangle target, Action onDone, bool blockOthers)
    {
        if (step == GetCurrentStep())
        {
            instance.Open(personType, target, onDone, blockOthers, string.Empty);
        }
    }

    /// <summary>
    /// The person alone; the game stops until the screen is tapped.
    /// </summary>
    public static void ShowSimpleTutorial(int step, int subStep, PersonType personType, Rectangle target, Action onDone)
    {
        if (step == GetCurrentStep())
        {
            GameGlobal.SetTimeScale(false);
            instance.Open(personType, target, onDone, true, StaticData.textSettings.TAP_TO_CONTINUE);
        }
    }

    private void Open(PersonType personType, Rectangle target, Action onDone, bool blockOthers, string words)
    {
        _target = target;
        _onDone = onDone;
        _blockOthers = blockOthers;
        person.SetImageRegion(personTexs[(int)personType]);
        text.text = words;
        arrow.SetActive(target != null);
        if (target != null)
        {
            Vector3 p = target.transform.position;
            arrow.transform.position = new Vector3(p.x, p.y + target.height / 2, transform.position.z - 1);
        }
        gameObject.SetActive(true);
    }

    private void Close()
    {
        gameObject.SetActive(false);
        Action onDone = _onDone;
        _onDone = null;
        if (onDone != null)
        {
            onDone();
        }
    }
}
