// Stand-in for the iOS native plugin (StoreKit, notifications, Game Center): compiled only, the Android
// build never gets an answer from it.
using System;

namespace SA.Common.Models
{
	public class Error
	{
		public int Code { get; private set; }
		public string Description { get; private set; }
	}
}

public class ISN_Result
{
	public SA.Common.Models.Error Error { get; protected set; }
	public bool IsSucceeded { get; protected set; }
}

public class IOSStoreKitResult : ISN_Result
{
	public string ProductIdentifier { get; private set; }
	public InAppPurchaseState State { get; private set; }
}

public enum InAppPurchaseState
{
	Purchased,
	Restored,
	Deferred,
	Failed
}

public class IOSProductTemplate
{
	public string CurrencyCode;
	public string LocalizedPrice;
	public float Price;
}

public class IOSInAppPurchaseManager
{
	public static Action<ISN_Result> OnStoreKitInitComplete;
	public static IOSInAppPurchaseManager Instance { get; } = new IOSInAppPurchaseManager();

	/// <summary>
	/// Always null here, where the plugin gives the loaded product with that id.
	/// </summary>
	public IOSProductTemplate GetProductById(string _id)
	{
		return null;
	}

	public void RestorePurchases()
	{
	}
}

public static class IOSNotificationController
{
	public static Action<ISN_Result> OnNotificationScheduleResult;
	public static int AllowedNotificationsType { get; private set; }
}

public static class IOSMessage
{
	public static void Create(string _title, string _message)
	{
	}
}

public static class GameCenterManager
{
	public static Action OnGameCenterViewDismissed;
	public static bool IsInitialized { get; private set; }
	public static bool IsPlayerAuthenticated { get; private set; }

	public static void IssueLeaderboardChallenge(string _leaderboardId, string _message)
	{
	}
}
