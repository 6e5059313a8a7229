// Stands in for the Tapjoy ad SDK (TapjoyUnity): no ad to show.
using System;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action<string, int> OnEarnedCurrency;
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentDismiss;

		private string _name;

		public static TJPlacement CreatePlacement(string name)
		{
			return new TJPlacement { _name = name };
		}

		public string GetName()
		{
			return _name;
		}

		public bool IsContentAvailable()
		{
			// Always false here; the SDK gives true once content loads.
			return false;
		}

		public void RequestContent()
		{
			if (OnRequestFailure != null) OnRequestFailure(this, "No fill");
		}

		public void ShowContent()
		{
			if (OnContentDismiss != null) OnContentDismiss(this);
		}
	}
}
