/*
 * Routes ad requests and shows through two networks, with Tapjoy tried first and AdColony as the
 * fallback, and turns their callbacks into four static events. Init creates one persistent
 * instance and subscribes the network callbacks. Request creates a Tapjoy placement and stores it
 * as the current one in shared static fields. Show either plays content already loaded for that
 * placement or requests it with showAfterRequest set, so the request callback finishes the show.
 * Request callbacks for any other placement name are ignored, and in the Windows editor Show runs
 * a random simulation instead.
 */
using System;
using UnityEngine;
using System.Collections;

public class Advertisement : MonoBehaviour
{
	/// <summary>
	/// These hold the placement from the latest Request and its ID. The request callbacks match by
	/// name against the ID, and TapjoyShow clears both.
	/// </summary>
	private static TapjoyUnity.TJPlacement _currentPlacement;
	private static string _currentPlacementID;
	
	public const string AdColonyIDAndroid = "YOUR_ADCOLONY_ZONE_ID_ANDROID";
	public const string AdColonyIDIOS = "YOUR_ADCOLONY_ZONE_ID_IOS";

	
	/// <summary>
	/// AdColonyShow chooses its AdColony call by these IDs, and GameOverPlacement also changes the
	/// OnFail flag.
	/// </summary>
	public const string MainMenuPlacement1 = "MainMenuPlacement1";
	public const string MainMenuPlacement2 = "MainMenuPlacement2";
	public const string ShopPlacement = "ShopPlacement";
	public const string ResurrectionPlacement = "ResurrectionPlacement";
	public const string GameOverPlacement = "GameOverPlacement";

	private static bool _showAfterRequest;
	private static bool _tapjoySuccess;
	
	private static Advertisement instance;
		
	/// <summary>
	/// The value is stored in PlayerPrefs as 1 or 0, so it survives restarts. When true, Init,
	/// Request, Show and both Tapjoy request callbacks return early.
	/// </summary>
	public static bool IsDisabled
	{
		get
		{
			return PlayerPrefs.GetInt("AdsDisabled", 0) == 1; 
		}
		set
		{
			PlayerPrefs.SetInt("AdsDisabled", value ? 1 : 0);
		}
	}
	
	/// <summary>
	/// ToggleTapjoy and ToggleAdColony flip these switches. They live only in memory, unlike
	/// IsDisabled.
	/// </summary>
	private static bool _tapjoyEnabled = true;
	private static bool _adColonyEnabled = true;
	
	
	public static event Action<bool> OnFail;
	public static event Action OnComplete;
	public static event Action OnShowBegin;
	public static event Action<int> OnMoneyEarned;
	
	private void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	public static void Init()
	{
		if (IsDisabled || !PlatformManager.Advertising) return;
		// Returning here when the instance exists keeps the static callbacks below from being
		// subscribed twice.
		if (instance != null) return;
		instance = Instantiate(Resources.Load<Advertisement>("Advertisement"));

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			AdColony.Configure("v0.18", "YOUR_ADCOLONY_APP_ID_IOS", new string[] { AdColonyIDIOS });
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			AdColony.Configure("v0.18", "YOUR_ADCOLONY_APP_ID_ANDROID", new string[] { AdColonyIDAndroid });
		}

		TapjoyUnity.Tapjoy.OnEarnedCurrency += OnTapjoyCurrencyEarned;
		TapjoyUnity.Tapjoy.OnConnectFailure += delegate ()
		{
			Debug.Log("Tapjoy Connect Failure");
		};
		TapjoyUnity.Tapjoy.OnConnectSuccess += delegate() {
			Debug.Log("Tapjoy Connect Success");
		};
		
		TapjoyUnity.TJPlacement.OnRequestSuccess += OnTapjoyRequestSuccess;
		TapjoyUnity.TJPlacement.OnRequestFailure += OnTapjoyRequestFailed;
		
		TapjoyUnity.TJPlacement.OnContentDismiss += OnContentDismiss;
				
		AdColony.OnV4VCResult += OnAdColonyCurrencyEarned;
		AdColony.OnVideoFinished += OnAdColonyVideoFinished;
	}
	
	public static void Request(string placementID, bool showAfterRequest = false)
	{
		if (IsDisabled || !PlatformManager.Advertising) return;
		Debug.Log("Request " + placementID);
		// This is reset first, so a Show for this ID made before the callback arrives goes to
		// AdColony.
		_tapjoySuccess = false;
		_showAfterRequest = showAfterRequest;
		_currentPlacement = TapjoyUnity.TJPlacement.CreatePlacement(placementID);
		_currentPlacementID = placementID;
		// With Tapjoy switched off, the request goes straight to the failure handler, so a pending
		// show falls through to AdColony.
		if (!_tapjoyEnabled)
		{
			Debug.Log("Tapjoy disabled");
			OnTapjoyRequestFailed(_currentPlacement, "Fake fail"); 
		}
		else
		{
			Debug.Log("Tapjoy enabled, request content");
			_currentPlacement.RequestContent();
		}
	}
	
	private static void OnTapjoyRequestSuccess(TapjoyUnity.TJPlacement placement)
	{
		if (IsDisabled || !PlatformManager.Advertising) return;
		Debug.Log(placement.GetName() + " : " + _currentPlacementID);
		if (placement.GetName() == _currentPlacementID)
		{
			// A successful request with no content is handled as a failure.
			if (!placement.IsContentAvailable())
			{
				OnTapjoyRequestFailed(placement, "No content available");
			}
			else
			{
				Debug.Log("Request Success: " + placement.GetName());
				_tapjoySuccess = true;
				Debug.Log("_tapjoySuccess: " + true);
				if (_showAfterRequest)
				{
					Debug.Log("Show After Request");
					// Show has already begun the ad, so only the Tapjoy content is shown here.
					TapjoyShow();
				}
			}
		}
	}
	
	private static void OnTapjoyRequestFailed(TapjoyUnity.TJPlacement placement, string error)
	{
		if (IsDisabled || !PlatformManager.Advertising) return;
		Debug.Log("Request Failed: " + placement.GetName() + " : " + error);
		Debug.Log(placement.GetName() + " : " + _currentPlacementID);
		if (placement.GetName() == _currentPlacementID)
		{
			_tapjoySuccess = false;
			Debug.Log("_tapjoySuccess: " + false);

			// A request made without Show only records the failure here, so a later Show picks
			// AdColony.
			if (_showAfterRequest)
			{
				Debug.Log("Show After Request AdColony");
				AdColonyShow();
			}
		}
	}

	private static void AdColonyShow()
	{
		Debug.Log("Show AdColony");

		if (_adColonyEnabled)
		{
			// MainMenuPlacement1, MainMenuPlacement2 and ShopPlacement use ShowV4VC, and every
			// other ID uses ShowVideoAd.
			switch (_currentPlacementID)
			{
				case MainMenuPlacement1:
				case MainMenuPlacement2:
				case ShopPlacement:
				{
					Debug.Log("AdColony ShowV4VC");
					AdColony.ShowV4VC(false);
					break;
				}
					
				default:
				{
					Debug.Log("AdColony ShowVideo");
					AdColony.ShowVideoAd();
					break;
				}
			}
		}
		else
		{
			Debug.Log("AdColony disabled");
			// This reports the video as unshown, so listeners still receive OnFail.
			OnAdColonyVideoFinished(false);
		}
	}

	public static void Show(string placementID)
	{
		Debug.Log("Show " + placementID);
		if (IsDisabled || !PlatformManager.Advertising) return;
		// The simulation runs as a coroutine on the instance, so Init must have created it.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			instance.StartCoroutine(FakeShow());
			return;
		}
		
		// OnShowBegin fires before a network is chosen, even when the show still waits on a new
		// request.
		InvokeOnShowBegin();
		
		if (placementID != _currentPlacementID)
		{
			Debug.Log("Request again " + placementID);
			Request(placementID, true);
		}
		else
		{
			Debug.Log("_tapjoySuccess is " + _tapjoySuccess);
			if (_tapjoySuccess)
			{
				TapjoyShow();
			}
			else
			{
				Debug.Log("Show AdColony");
				AdColonyShow();
			}	
		}
	}

	private static void TapjoyShow()
	{
		// After showing, the ID and placement are cleared, so Show(ShopPlacement) called twice
		// requests fresh content the second time.
		Debug.Log("Show process " + _currentPlacement.GetName());
		_currentPlacement.ShowContent();
		_currentPlacementID = string.Empty;
		_currentPlacement = null;
	}
	
	private static void OnContentDismiss(TapjoyUnity.TJPlacement placement)
	{
		// This raises OnComplete for any dismissed Tapjoy content, without checking the placement
		// name.
		Debug.Log("Content Dismiss " + placement.GetName());
		InvokeOnComplete();
	}
	
	private static void OnAdColonyVideoFinished(bool ad_shown)
	{
		Debug.Log("AdColony finished " + ad_shown);
		// For example, an unshown video on GameOverPlacement raises OnFail(false), while on
		// ShopPlacement it raises OnFail(true).
		if (ad_shown)
		{
			InvokeOnComplete();
		}
		if (!ad_shown)
		{
			InvokeOnFail(_currentPlacementID != GameOverPlacement);	
		}
	}
	
	private static void OnAdColonyCurrencyEarned(bool success, string name, int amount) 
	{
		Debug.Log("AdColony earned " + amount + ". Success : " + success);
		// Money is credited only when AdColony reports success, whereas Tapjoy earnings below are
		// credited unconditionally.
		if (success)
		{
			InvokeOnMoneyEarned(amount);
		}
	}
	
	private static void OnTapjoyCurrencyEarned(string name, int amount)
	{
		Debug.Log("Tapjoy earned " + amount);
		InvokeOnMoneyEarned(amount);
	}
	
	public static void ToggleTapjoy()
	{
		_tapjoyEnabled = !_tapjoyEnabled;
		Debug.Log("Toggle Tapjoy. current " + _tapjoyEnabled);
	}
	
	public static void ToggleAdColony()
	{
		_adColonyEnabled = !_adColonyEnabled;
		Debug.Log("Toggle AdColony. current " + _adColonyEnabled);
	}
	
	/// <summary>
	/// After one unscaled second, half the time this raises OnFail(true). Otherwise it raises
	/// OnComplete and, with even odds, money of 10 to 199, in either order with a second between.
	/// Range(0, 2) returns 0 or 1.
	/// </summary>
	private static IEnumerator FakeShow()
	{
		InvokeOnShowBegin();
		yield return WaitForUnscaledSeconds(1f);
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				InvokeOnComplete();
				yield return WaitForUnscaledSeconds(1f);
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					InvokeOnMoneyEarned(UnityEngine.Random.Range(10, 200));
				}
			}
			else
			{
				if (UnityEngine.Random.Range(0, 2) == 0) InvokeOnMoneyEarned(UnityEngine.Random.Range(10, 200));
				yield return WaitForUnscaledSeconds(1f);
				InvokeOnComplete();	
			}
		}
		else
		{
			InvokeOnFail(true);
		}
	}
	
	public static void InvokeOnFail(bool showNoVideoLabel)
	{
		if (OnFail != null)
		{
			OnFail(showNoVideoLabel);
		}
	}

	public static void InvokeOnComplete()
	{
		if (OnComplete != null)
		{
			OnComplete();
		}
	}
	
	public static void InvokeOnShowBegin()
	{
		if (OnShowBegin != null)
		{
			OnShowBegin();
		}
	}
	
	public static void InvokeOnMoneyEarned(int amount)
	{
		// The money is added before listeners run.
		Game.Money.Earn(amount);
		if (OnMoneyEarned != null)
		{
			OnMoneyEarned(amount);
		}
	}
	
	public static Coroutine WaitForUnscaledSeconds(float time)
	{
		return instance.StartCoroutine(WaitForUnscaledSecondsInternal(time));
	}

	private static IEnumerator WaitForUnscaledSecondsInternal(float time)
	{
		// Unscaled time keeps the wait running while Time.timeScale is 0.
		float endTime = time + Time.unscaledTime;
		while (Time.unscaledTime < endTime)
		{
			yield return null;
		}
	}	
}
