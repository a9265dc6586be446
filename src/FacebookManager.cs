/*
 * Runs the Facebook side of sign-in as a singleton that survives scene loads. FBLogin initialises
 * the SDK through FBInit under a ten-second timeout, OnInitComplete logs in, and LoginCallback
 * chains NetworkCenter.Login, GetFBInfo and NetworkCenter.InitialGameData before calling the
 * stored OnFBLogon callback. GetFBInfo fetches the user's name and friends, then binds the account
 * or updates the friends on the server. GetPictures caches the player's and battle companions'
 * pictures as files under persistentDataPath and wraps them in TextureRegions on NetWorkData. The
 * _init and _logonTimeout flags are shared between the timeout coroutine and the init callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Collections;
using System.IO;
using com.lantevan.Friend;
using LitJson;



public class FacebookManager : MonoBehaviour
{
	private const string FACEBOOK_ID = "facebookid";
	
	private static FacebookManager _instance;
	private string _facebookId;
	private bool _init = false; // indicate whether facebook has init
	private bool _logonTimeout = false;
	private float _logonStartTime = 0;
	
	private Action OnFBGetFriends;
	private Action OnFBLogon;
	public event Action delegateFBLogonFailed;
	
	/// <summary>
	/// If no instance is cached, the getter adopts the one scene object, creates a new GameObject
	/// when there is none, or keeps the first of several and destroys the extra components, whose
	/// GameObjects stay.
	/// </summary>
	public static FacebookManager instance
	{
		get
		{
			if (_instance == null)
			{
				UnityEngine.Object[] managers = FindSceneObjectsOfType(typeof(FacebookManager));
				
				if (managers.Length == 0) {
					GameObject go = new GameObject ("FacebookManager");
					_instance = go.AddComponent<FacebookManager>();
				} else if (managers.Length == 1) {
					_instance = managers [0] as FacebookManager;
				} else if (managers.Length > 1) {
					for (int i = 1; i < managers.Length; ++i) {
						Destroy (managers [i]);
					}
					_instance = managers [0] as FacebookManager;
				}
			}
			
			return _instance;
		}
	}
	
	private void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}
	
	/// <summary>
	/// Clearing the static lets the getter find or create a fresh instance later.
	/// </summary>
	private void OnDestroy ()
	{
		_instance = null;
	}
	
	public void Init ()
	{ 
		Log.Normal("time start:  "+ Time.time);
		StartCoroutine("fbInit");
	}

	/// <summary>
	/// This init only activates the app and never sets _init, so a later FBLogin still goes through
	/// FBInit and its timeout.
	/// </summary>
	IEnumerator fbInit()
	{
		FB.Init(delegate {FB.ActivateApp();
			Debug.Log("Facebook initial OK");}, null, null);
		yield return true;
	}
	public void FBInit()
	{
		// The timeout coroutine measures from this moment; a new attempt clears an earlier timeout.
		_logonStartTime = Time.time;
		_logonTimeout = false;
		FB.Init (OnInitComplete, OnHideUnity, null);
		StartCoroutine ("facebookLogonTimeoutCheck");
	}

	/// <summary>
	/// Polls once a second until more than 10 seconds have passed since FBInit; for example, a
	/// start at 3.0 ends the loop at the first check after 13.0. The error dialog appears only in
	/// the Logo scene, and both buttons do the same thing.
	/// </summary>
	IEnumerator facebookLogonTimeoutCheck(){
		while(Time.time - _logonStartTime <= 10)
		{
			yield return new WaitForSeconds(1);
		}
		if(!_init)
		{
			// Until the next FBInit, a late OnInitComplete returns early, so a slow init never
			// starts a login after the error dialog.
			_logonTimeout = true;
			if(LoadingView.currentScene == SceneType.Logo)
			{
				ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.CONNECT_FB_ERROR,delegate() {
					NetWorkData.facebookLogin=0;
					if(delegateFBLogonFailed != null)
					{
						delegateFBLogonFailed();
					}
				},delegate() {
					NetWorkData.facebookLogin=0;
					if(delegateFBLogonFailed != null)
					{
						delegateFBLogonFailed();
					}
				});
			}
		}
	}

	
	/// <summary>
	/// The getter rereads PlayerPrefs on each call and yields "12345" when nothing is stored;
	/// LoginCallback treats that value as no stored account and takes the direct login path.
	/// </summary>
	public string facebookId {
		get {
			
			_facebookId = PlayerPrefs.GetString(FACEBOOK_ID, "12345");
			return _facebookId;
		}
		set {
			_facebookId = value;
			
			PlayerPrefs.SetString(FACEBOOK_ID, _facebookId);
		}
	}
	
	/// <summary>
	/// After a timeout this returns at once; otherwise it marks the SDK ready and logs in, or calls
	/// LoginCallback with a null result when a session already exists.
	/// </summary>
	public void OnInitComplete()
	{
		Debug.LogError("facebook init over");
		if(_logonTimeout)
		{
			return;
		}
		_init = true;
		if(!FB.IsLoggedIn)
		{
			FB.Login("email,publish_actions",LoginCallback);
		}
		else
		{
			LoginCallback();
		}
	}
	
	public void OnHideUnity (bool isgamein)
	{
		Debug.Log ("on hide unity:   " + isgamein);
	}
	
	/// <summary>
	/// Each call replaces the earlier callback, so only the latest caller is told when login
	/// finishes.
	/// </summary>
	public void FBLogin(Action delegateBindFBCallback)
	{
		OnFBLogon = delegateBindFBCallback;
		if(!_init)
		{
			FBInit();
		}
		else
		{ 
			FB.Login("email,publish_actions",LoginCallback);
		}
	}
	
	/// <summary>
	/// A logged-in user who is known in dictionaryFBtoGuid, or who has no stored id, goes straight
	/// through the login chain. Any other user is asked about switching accounts; a refusal in the
	/// Logo scene logs in without fetching Facebook info or pictures, and a refusal elsewhere does
	/// nothing more. A failed login clears facebookLogin and shows the error dialog in the Logo
	/// scene.
	/// </summary>
	private void LoginCallback (FBResult result = null)
	{
		//record facebook  id logon
		Log.Normal("zombieevil facebook callback:  "+ FB.IsLoggedIn);
		NetWorkMask.Hide();
		if(FB.IsLoggedIn)
		{
			NetWorkData.fbUserid = FB.UserId;

			// Only the day of the month, 1 to 31, is stored.
			NetWorkData.facebookLastLogonDay = DateTime.Now.Day;

			Log.Normal ("facebook id:  " + FB.UserId + "   network data id:  " + NetWorkData.fbUserid);
			
			foreach(string key in GameGlobal.dictionaryFBtoGuid.Keys){
				Log.Normal ("key :  " + key + "  value:  " + GameGlobal.dictionaryFBtoGuid [key]);
			}
			Log.Normal ("GameGlobal.dictionaryFBtoGuid.ContainsKey(FB.UserId):  " + GameGlobal.dictionaryFBtoGuid.ContainsKey (FB.UserId));

			if (GameGlobal.dictionaryFBtoGuid.ContainsKey (FB.UserId) || facebookId.Equals ("12345")) {
				Log.Normal("=========facebook =========login");
				NetworkCenter.Login (delegate() {
					Log.Normal("=========facebook =========get fb info");
					GetFBInfo (delegate() {
						Log.Normal("=========facebook =========InitialGameData");
		
						NetworkCenter.InitialGameData (delegate() {
							Log.Normal("=========facebook =========GetBattleCompanionFriends");
							GetPictures ();
							if (OnFBLogon != null) {
								OnFBLogon();
							}
							NetWorkMask.Hide();
						}, false);
					});//get friends info
				}, false, true, true);
			}	
			else
			{
				// do you want to change fb
				ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.CHANGE_FB,delegate(){ //change
					// Switching account starts from a new guid so the server creates fresh data
					// for the Facebook user, and binds the new Facebook user to it.
					GameGlobal.Guid = System.Guid.NewGuid().ToString();
					// Zero makes GetFriendsCallback bind the new Facebook user with BindAccount
					// instead of updating friends.
					NetWorkData.facebookLogin = 0;
					NetworkCenter.Login (delegate() {
						GetFBInfo (delegate() {
							NetworkCenter.InitialGameData (delegate() {
								GetPictures ();
								if(OnFBLogon != null)
								{
									OnFBLogon ();
								}
								NetWorkMask.Hide();
							},false);
						});//get friends info
					},false,true,true);
				
				},delegate() {
					if(LoadingView.currentScene == SceneType.Logo)
					{
						NetWorkData.facebookLogin = 0;
						NetworkCenter.Login (delegate() {
							NetworkCenter.InitialGameData (delegate() {
								if(OnFBLogon != null)
								{
									OnFBLogon();
								}
								NetWorkMask.Hide();
							},false);
						}, true, false, true);
					}
				});
			}
		}
		else
		{
			NetWorkData.facebookLogin = 0;
			NetWorkMask.Hide();
		
			if(LoadingView.currentScene == SceneType.Logo)
			{
				ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.CONNECT_FB_ERROR,delegate() {
					if(delegateFBLogonFailed != null)
					{
						delegateFBLogonFailed();
					}
				},delegate() {
					if(delegateFBLogonFailed != null)
					{
						delegateFBLogonFailed();
					}
				});
			}
		}
	}
	
	/// <summary>
	/// The two requests run side by side; only the friends reply goes on to the stored callback, so
	/// the name may arrive after the chain has moved on. Each call replaces OnFBGetFriends.
	/// </summary>
	public void GetFBInfo (Action delegateBindFBCallback)
	{
		OnFBGetFriends = delegateBindFBCallback;
		FB.API ("me?fields=name", Facebook.HttpMethod.GET, GetNameCallback);
		FB.API("me/friends?fields=installed,picture,name", Facebook.HttpMethod.GET,GetFriendsCallback);
	}
	
	private void GetFriendsCallback(FBResult result)
	{
		
		Debug.LogError("facebook callback:  " + result.Text);
		JsonData jsonObj = JsonMapper.ToObject (result.Text);

		// An error or empty reply holds no "data" array and counts as no friends, so the login
		// chain goes on; text that is no JSON still throws here.
		JsonData jsonFriends = jsonObj.ContainsKey ("data") ? jsonObj ["data"] : JsonMapper.ToObject ("[]");

		NetWorkData.UpdateFBFriends = new com.lantevan.Friend.RequestUpdateFBFriends ();

		NetWorkData.UpdateFBFriends.ImageUrls = new System.Collections.Generic.List<string> ();
		NetWorkData.UpdateFBFriends.NickNames = new System.Collections.Generic.List<string> ();
		NetWorkData.UpdateFBFriends.FbIDs = new System.Collections.Generic.List<string> ();

		// Each friend entry must hold picture.data.url, id and name; the three lists are filled
		// together, so index i refers to the same friend in all of them.
		for(int i = 0; i < jsonFriends.Count; i++) {
			NetWorkData.UpdateFBFriends.ImageUrls.Add(GetPictureUrl(jsonFriends[i]["picture"]));
			NetWorkData.UpdateFBFriends.FbIDs.Add(jsonFriends[i]["id"].ToString());
			NetWorkData.UpdateFBFriends.NickNames.Add(jsonFriends[i]["name"].ToString());
		}

		// Zero means the account is not yet bound; GetWWWpicture sets it to 1 after the friends'
		// pictures load, and later calls update the friends instead.
		if (NetWorkData.facebookLogin == 0) {
			Debug.LogError("bindaccount start");
			NetworkCenter.BindAccount(FB.UserId, true, () => { 
				Debug.LogError ("bindaccount callback" + (OnFBGetFriends == null));
				if(OnFBGetFriends != null)
				{
					OnFBGetFriends();
				}
			});
		} else {
			NetworkCenter.UpdateFBFriends(delegate() {
			
				if(OnFBGetFriends != null)
				{
					OnFBGetFriends();
				}
			
			});
		}
	}



	private string directoryPath;

	/// <summary>
	/// Sets directoryPath before starting the friend-picture coroutine, which reads it before its
	/// first yield. The two coroutines run in parallel, and the optional callback follows only the
	/// friends' pictures.
	/// </summary>
	public void GetPictures (Action GetPictureBack = null)
	{
		directoryPath = Application.persistentDataPath+"/Cache/Facebook";

		Debug.Log ("facebook directroyPath:   " + directoryPath);

		if (!Directory.Exists (directoryPath)) {
			Debug.Log("facebook create directroypath");
			Directory.CreateDirectory (directoryPath);
		}
		StartCoroutine (GetWWWpicture (GetPictureBack));
		StartCoroutine("GetFBImage");
	}

	IEnumerator GetFBImage(){

		directoryPath = Application.persistentDataPath+"/Cache/Facebook";
		
		Debug.Log ("facebook directroyPath:   " + directoryPath);
		
		StorageManager.ExistOrCreateDirAbsolutely (directoryPath);

		// The file carries a .jpg name but holds PNG-encoded bytes.
		string filePath = directoryPath + "/" + NetWorkData.fbUserid + ".jpg";
		Debug.Log ("facebook gulili directroypath:   " + filePath);

		// The FB_GRAPH_URL environment variable, when set, replaces the Graph API base that the
		// picture URL is built on.
		string url = (Environment.GetEnvironmentVariable("FB_GRAPH_URL") ?? "https://graph.facebook.com/") + NetWorkData.fbUserid +
			"/picture?width=120&height=120";

		UserInformation.imageURL = url;

		if(!File.Exists(filePath))
		{
			WWW picture = new WWW(url);
			
			yield return picture;

			byte[] pngData = picture.texture.EncodeToPNG();

			// A failed download's placeholder is not cached, so the next login downloads again.
			if(picture.error == null)
			{
				File.WriteAllBytes(filePath, pngData);
			}
			TextureRegion textRegion = ScriptableObject.CreateInstance<TextureRegion>();
			textRegion.Init(picture.texture,new Shader[]{ShaderAssetManager.Load("TransColorZGreater",typeof(Shader)) as Shader});
			NetWorkData.FBImage = textRegion.texture;

		}
		else
		{
			string fileUrl = "file://"+filePath;

			Debug.Log("facebook get picture:   2 start");
	
			WWW picture = new WWW(fileUrl);

			Debug.Log("facebook get picture:   2 end");

			yield return picture;



			TextureRegion textRegion = ScriptableObject.CreateInstance<TextureRegion>();

			Debug.Log("facebook shader is null:   " + (Shader.Find("Lantevan2D/UnlitTransparentVertexColor") == null));

			textRegion.Init(picture.texture,new Shader[]{ShaderAssetManager.Load("TransColorZGreater",typeof(Shader)) as Shader});
			
			NetWorkData.FBImage = textRegion.texture;
		}
	
	}


	
	/// <summary>
	/// Walks BattleCompanionFriends one at a time by index and skips friends with no ImageUrl. An
	/// uncached URL that does not end in "gif" is downloaded and cached; otherwise the picture is
	/// read from the cache path. Each picture becomes a TextureRegion with two shaders on the
	/// friend's facebookImage.
	/// </summary>
	IEnumerator GetWWWpicture (Action getPicturesBack = null)
	{
		int i = 0;
		while(i<NetWorkData.BattleCompanionFriends.Count)
		{		
			if(NetWorkData.BattleCompanionFriends[i].info.ImageUrl!=null)
			{
				string filePath = directoryPath + "/" +
					NetWorkData.BattleCompanionFriends [i].info.UserId + ".jpg";
				string url = NetWorkData.BattleCompanionFriends [i].info.ImageUrl;

				if (!File.Exists (filePath)&& !url.EndsWith("gif")) {

					WWW picture = new WWW (url);
					
					yield return picture;

					byte[] pngData = picture.texture.EncodeToPNG ();

					if (picture.error == null) {
						File.WriteAllBytes (filePath, pngData);
					}

					Shader zGreaterShader = (Shader)ShaderAssetManager.Load("TransColorZGreater",typeof(Shader));
					Shader vertexColorShader = (Shader)ShaderAssetManager.Load("UnlitTransparentVertexColor",typeof(Shader));
					
					TextureRegion textRegion = ScriptableObject.CreateInstance<TextureRegion>();
					
					textRegion.Init(picture.texture,new Shader[]{zGreaterShader,vertexColorShader});

					NetWorkData.BattleCompanionFriends[i].facebookImage = textRegion;

				} else {
					string fileUrl = "file://"+filePath;
					
					WWW picture = new WWW(fileUrl);
					
					yield return picture;

					TextureRegion textRegion = ScriptableObject.CreateInstance<TextureRegion>();

					

					Shader zGreaterShader = (Shader)ShaderAssetManager.Load("TransColorZGreater",typeof(Shader));

					Shader vertexColorShader = (Shader)ShaderAssetManager.Load("UnlitTransparentVertexColor",typeof(Shader));

					textRegion.Init(picture.texture,new Shader[]{zGreaterShader,vertexColorShader});

					NetWorkData.BattleCompanionFriends[i].facebookImage = textRegion;
				}
			}
			i++;
		}

		// Runs after every friend has been handled and marks the account as bound for
		// GetFriendsCallback.
		NetWorkData.facebookLogin = 1;

		UserInfoListeners.ChangeUserinfo ();
		
		if (getPicturesBack != null)
		{
			getPicturesBack ();
		}
	}
	
	/// <summary>
	/// Expects a Graph picture object shaped as data.url.
	/// </summary>
	private string GetPictureUrl (JsonData jsonData)
	{
		return jsonData ["data"] ["url"].ToString ();
	}
	
	private void GetNameCallback (FBResult result)
	{
		JsonData jsonObj = JsonMapper.ToObject (result.Text);
		// An error or empty reply holds no name; the name stays as it was.
		if (!jsonObj.ContainsKey ("name"))
		{
			return;
		}
		Debug.LogError ("facebook name:  " + jsonObj ["name"].ToString ());

		NetWorkData.FBName = jsonObj ["name"].ToString ();
	}
	
	void ApiCallback (FBResult result)
	{
		NetWorkData.FBImage = result.Texture;
	}
	
	
	/// <summary>
	/// Logs out and notifies listeners only when a session exists.
	/// </summary>
	public void FBLogout ()
	{
		if (FB.IsLoggedIn) {

			FB.Logout();


			UserInfoListeners.LogoutFB();

		}
	}
	
	public void FBPublishInstall()
	{
		FB.PublishInstall (PublishComplete);
	}
	
	static void PublishComplete(FBResult result)
	{
		Debug.Log ("publish response: " + result.Text);
	}
	
	//Share and Feed
	
	public string FeedToId = string.Empty;
	public string FeedLink = "https://fanpage.example/";
	public string FeedLinkName = "Zombie Evil 2";
	public string FeedLinkCaption = "An amazing game!";
	public string FeedLinkDescription = "Zombie Evil 2 has finally arrived! The hit zombie shoot em up returns with more action than ever!";
	public string FeedPicture = string.Empty;
	public string FeedMediaSource = string.Empty;
	public string FeedActionName = string.Empty;
	public string FeedActionLink = string.Empty;
	public string FeedReference = string.Empty;
	public bool IncludeFeedProperties = false;
	/// <summary>
	/// This empty dictionary is what gets sent when IncludeFeedProperties is true.
	/// </summary>
	private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
	
	public void  FBShare()
	{
		Debug.Log("facebook share");
		Dictionary<string, string[]> feedProperties = null;
		if (IncludeFeedProperties) {
			feedProperties = FeedProperties;
		}
		FB.Feed (
			toId: FeedToId,
			link: FeedLink,
			linkName: FeedLinkName,
			linkCaption: FeedLinkCaption,
			linkDescription: FeedLinkDescription,
			picture: FeedPicture,
			mediaSource: FeedMediaSource,
			actionName: FeedActionName,
			actionLink: FeedActionLink,
			reference: FeedReference,
			properties: feedProperties,
			callback: ShareCallBack
			);
	}
	
	/// <summary>
	/// A reply whose text contains "id" counts as a post: the player revives and one share is used
	/// up. Any other reply only clears duringRevive.
	/// </summary>
	void ShareCallBack(FBResult response = null)
	{
		Debug.Log ("share facebook" + response.Text);
		if(response.Text.Contains("id"))
		{
			GamingUIControler.Revive();
			GameFlag.hasRevivedByShare = true;
			UserInformation.shareTimes--;
		}
		else
		{
			GameFlag.duringRevive = false;
		}

	}
	//Invite friends
	
	public void FBInvite()
	{
		Debug.Log("facebook invite");
		// Facebook interface request of invite
		FB.AppRequest("come play zombie online", null, null, null, null,
		              string.Empty, string.Empty, InviteCallback);
	}
	
	private void InviteCallback(FBResult response)
	{
		Debug.Log ("facebook invite callback:   " + response.Text);
	}
	
	public void FBPay()
	{
		FB.Canvas.Pay("YOUR_PRODUCT_URL", "purchaseitem", 2, null, null, null, null, null,
		              (FBResult response) =>
		              {
			Debug.Log("facebook FBPay:   " + response.Text);
		});
	}
	
	public void FBGetImage()
	{
	}
}
