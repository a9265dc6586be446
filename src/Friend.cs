/*
 * Holds one friend's FriendInfo together with a Facebook picture URL, a loaded TextureRegion and a
 * has-picture string; FacebookManager's friend-picture loader fills facebookImage.
 */
using UnityEngine;
using com.lantevan.Friend;

public class Friend
{
	private FriendInfo _info;
	
	private string _fbImageUrl;
	
	private TextureRegion _fbImage;

	private string _hasFbImage;
	
	public FriendInfo info {
		get {
			return _info;
		}
		
		set {
			_info = value;
		}
	}

	public string facebookImageUrl {
		get {
			return _fbImageUrl;
		}
		
		set {
			_fbImageUrl = value;
		}
	}
	
	public TextureRegion facebookImage {
		get {
			return _fbImage;
		}
		
		set {
			_fbImage = value;
		}
	}

	public string hasFacebookImage {
		get {
			return _hasFbImage;
		}
		
		set {
			_hasFbImage = value;
		}
	}
}
