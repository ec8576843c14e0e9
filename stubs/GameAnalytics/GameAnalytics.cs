// Stand-in for the GameAnalytics SDK: keeps (and logs) the events it is sent.
using System.Collections.Generic;
using System.Globalization;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		internal static readonly List<string> events = new List<string>();

		public static void NewDesignEvent(string _eventName)
		{
			Add(_eventName);
		}

		public static void NewDesignEvent(string _eventName, float _eventValue)
		{
			Add(_eventName + "=" + _eventValue.ToString(CultureInfo.InvariantCulture));
		}

		public static void NewBusinessEvent(string _currency, int _amount, string _itemType, string _itemId, string _cartType)
		{
			Add("Business:" + _currency + ":" + _amount + ":" + _itemType + ":" + _itemId + ":" + _cartType);
		}

		static void Add(string _event)
		{
			events.Add(_event);
			UnityEngine.Debug.Log("GameAnalytics " + _event);
		}

		/// <summary>
		/// Empty here, like the next two; GameAnalytics tags the events sent afterwards with this
		/// dimension.
		/// </summary>
		public static void SetCustomDimension01(string _dimension)
		{
		}

		public static void SetCustomDimension02(string _dimension)
		{
		}

		public static void SetCustomDimension03(string _dimension)
		{
		}
	}
}
