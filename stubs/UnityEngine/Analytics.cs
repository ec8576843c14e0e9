// Stand-in for the engine's analytics service: it sends nothing and keeps what was sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		internal static List<string> sent = new List<string>();

		public static void CustomEvent(string _customEventName, IDictionary<string, object> _eventData)
		{
			sent.Add(_customEventName + " {" + string.Join(", ", _eventData.Select(p => p.Key + "=" + p.Value)) + "}");
		}

		public static void Transaction(string _productId, decimal _amount, string _currency, string _receiptPurchaseData, string _signature)
		{
			sent.Add("Transaction {" + _productId + ", " + _amount + ", " + _currency + "}");
		}
	}
}
