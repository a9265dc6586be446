/*
 * Receives InMobi interstitial callbacks from the Java listener interface named in the base
 * constructor and forwards each one to an optional C# action supplied at construction.
 */
using UnityEngine;

public class InmobiListener : AndroidJavaProxy {
	
	System.Action _onShowInterstitialScreen;
	System.Action _onLeaveApplication;
	System.Action _onInterstitialLoaded;
	System.Action _onInterstitialInteraction;
	System.Action _onInterstitialFailed;
	System.Action _onDismissInterstitialScreen;
	
	/// <summary>
	/// Every action is optional; an event whose action was left null is ignored.
	/// </summary>
	public InmobiListener(System.Action onShowInterstitialScreen = null,
	                      System.Action onLeaveApplication = null,
	                      System.Action onInterstitialLoaded = null,
	                      System.Action onInterstitialInteraction = null,
	                      System.Action onInterstitialFailed = null,
	                      System.Action onDismissInterstitialScreen = null)
		:base("com.lantevan.inmobi.InmobiControl$InmobiListener") 
	{
		_onShowInterstitialScreen = onShowInterstitialScreen;
		_onLeaveApplication = onLeaveApplication;
		_onInterstitialLoaded = onInterstitialLoaded;
		_onInterstitialInteraction = onInterstitialInteraction;
		_onInterstitialFailed = onInterstitialFailed;
		_onDismissInterstitialScreen = onDismissInterstitialScreen;
	}
	
	/// <summary>
	/// AndroidJavaProxy finds these handlers by method name, so each name must stay identical to
	/// the Java interface method it answers.
	/// </summary>
	void onShowInterstitialScreen()
	{
		if(_onShowInterstitialScreen != null)
			_onShowInterstitialScreen();
	}
	
	void onLeaveApplication()
	{
		if(_onLeaveApplication != null)
			_onLeaveApplication ();
	}
	
	void onInterstitialLoaded()
	{
		if(_onInterstitialLoaded != null)
			_onInterstitialLoaded ();
	}
	
	void onInterstitialInteraction()
	{
		if(_onInterstitialInteraction != null)
			_onInterstitialInteraction();
	}
	
	void onInterstitialFailed()
	{
		if(_onInterstitialFailed != null)
			_onInterstitialFailed();
	}
	
	void onDismissInterstitialScreen()
	{
		if(_onDismissInterstitialScreen != null)
			_onDismissInterstitialScreen();	
	}
}
