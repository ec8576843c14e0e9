// Stand-in for the engine's analytics service: it sends nothing and keeps (and logs) what was sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		internal static List<string> sent = new List<string>();

		public static void CustomEvent(string _customEventName, IDictionary<string, object> _eventData)
		{
			Add(_customEventName + " {" + string.Join(", ", _eventData.Select(p => p.Key + "=" + p.Value)) + "}");
		}

		static void Add(string _event)
		{
			sent.Add(_event);
			Debug.Log("Analytics " + _event);
		}

		public static void Transaction(string _productId, decimal _amount, string _currency, string _receiptPurchaseData, string _signature)
		{
			Add("Transaction {" + _productId + ", " + _amount + ", " + _currency + "}");
		}
	}
}
