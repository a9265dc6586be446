using UnityEngine;

/// <summary>
/// Text field: a tap focuses it (cursor shown); its text shows on the label under it.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class UITextInput : BaseMonoBehaviour
{
    public bool isCursoVisiable;

    private string _text = "";

    public string text
    {
        get { return _text; }
        set
        {
            _text = value;
            NativeTextSprite label = GetComponentInChildren<NativeTextSprite>();
            if (label != null)
            {
                label.text = value;
            }
        }
    }

    void Awake()
    {
        touchableObject.SetClickEvent(w => { isCursoVisiable = true; });
    }
}
