/*
 * Runs the name-entry page: a shuffle button fills in a random name, and the Next button checks
 * the name and then hands control on. A name that passes is stored in GameGlobal.registerName and
 * delegateNext is invoked. A name that fails opens a limits message instead. All wiring happens
 * once in Awake.
 */
using UnityEngine;

public class PutNamePage : MonoBehaviour {

	private NativeTextSprite _name;
	private TouchableObject _sifter;
	private BaseButton _next;
	public System.Action delegateNext;
	/// <summary>
	/// Upper bound on the trimmed name's character count; a name longer than this is rejected.
	/// </summary>
	private static int INPUT_LENGTH = 20;
	private UITextInput _inputUI;
	private NativeTextSprite _tipsText;
	void Awake(){
		_inputUI = transform.Find("InputBar").GetComponent<UITextInput>();
		_sifter = transform.Find("Sifter").GetComponent<TouchableObject>();
		_name = transform.Find("InputBar/text").GetComponent<NativeTextSprite>();
		_tipsText = transform.Find("Text").GetComponent<NativeTextSprite>();

		_tipsText.text = StaticData.textSettings.INPUT_NAME_TIPS;
		_next = transform.Find("Next").GetComponent<BaseButton>();
		_next.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NEXT_BUTTON;
		// The shuffle fills the displayed label and the input field and hides the input cursor.
		_sifter.SetClickEvent (()=>{
            _name.text = NameSettingData.GetRandomName();
            
			_inputUI.text = NameSettingData.GetRandomName();
            _inputUI.isCursoVisiable = false;
		});
		_next.delegateUpEvent = ()=>{
            SoundManager.GetInstance().Play ("button");
            // An empty or blank input field gets its own message and stops here, before the
            // character check.
            if(_inputUI.text.Trim() == string.Empty){
                ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.UPDATE_NAME_TIPS);
                return;
            }

            // Accepts only ASCII letters, ASCII digits, space, apostrophe, period and '\0'. For
            // example "Mr. O'Neil 2" passes, while "Zoë" or "a_b" fails.
            char[] chs = _name.text.Trim().ToCharArray();
            bool isValid = true;
            for(int i=0; i<chs.Length; ++i ){
                if (chs[i] < 'a' || chs[i] > 'z') {
                    if (chs[i] < 'A' || chs[i] > 'Z') {
                        if (!chs [i].Equals (' ') && !chs [i].Equals ('\'') && !chs [i].Equals ('.') && !chs [i].Equals ('\0')) {
                            if (chs [i] < '0' || chs [i] > '9') {
                                isValid = false;
                            }
                        }
                    }
                }
            }

            if(_name.text.Trim() == string.Empty){
                isValid = false;
            }

            // Length is checked after trimming, so 20 characters with surrounding spaces still
            // pass. The stored name is the untrimmed label text.
            if(!isValid || chs.Length > INPUT_LENGTH){
                ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.UPDATE_NAME_LIMITS);
            }
            else {
                GameGlobal.registerName = _name.text;
                if(delegateNext != null){
                    delegateNext();
                }
            }
        };
	}
}
