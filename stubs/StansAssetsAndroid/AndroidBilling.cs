// Stand-in for the Android plugin's Google Play billing: every product of the game's list at 0.99 USD,
// every purchase cancelled unless a test called SucceedNextPurchase; what is owned is kept in memory
// only: what SucceedNextPurchase made succeed, less what Consume removed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;
	public static Action<BillingResult> ActionProductPurchased;
	public static Action<BillingResult> ActionProductConsumed;

	static bool succeedNext;
	readonly AndroidInventory m_inventory = new AndroidInventory();

	public AndroidInventory inventory { get { return m_inventory; } }
	public AndroidInventory Inventory { get { return m_inventory; } }

	internal static void SucceedNextPurchase()
	{
		succeedNext = true;
	}

	/// <summary>
	/// Like RetrieveProducDetails and Consume, this answers inside the call, where the plugin
	/// answers later through a native callback, so a handler set only after the call misses the
	/// answer.
	/// </summary>
	public void LoadStore()
	{
		Raise(ActionBillingSetupFinished, new BillingResult(true, null));
	}

	public void RetrieveProducDetails()
	{
		m_inventory.products.Clear();
		foreach (string sku in Purchases.SkuList())
		{
			GoogleProductTemplate p = new GoogleProductTemplate();
			p.SKU = sku;
			p.Price = 0.99f;
			p.PriceAmountMicros = 990000;
			p.priceCurrencyCode = "USD";
			p.LocalizedPrice = "$0.99";
			m_inventory.products.Add(p);
		}
		Raise(ActionRetrieveProducsFinished, new BillingResult(true, null));
	}

	public void Purchase(string _sku)
	{
		bool ok = succeedNext;
		succeedNext = false;
		if (ok)
			m_inventory.Own(_sku, true);
		StartCoroutine(PurchaseResult(Result(ok, _sku)));
	}

	// The game raises its purchase veil right after asking, so the answer comes a frame later.
	IEnumerator PurchaseResult(BillingResult _result)
	{
		yield return null;
		Raise(ActionProductPurchased, _result);
	}

	public void Consume(string _sku)
	{
		Raise(ActionProductConsumed, Result(m_inventory.Own(_sku, false), _sku));
	}

	static BillingResult Result(bool _ok, string _sku)
	{
		GooglePurchaseTemplate p = null;
		if (_ok)
		{
			p = new GooglePurchaseTemplate();
			p.SKU = _sku;
			// Empty here; Google Play returns a signature of the purchase data with each purchase.
			p.signature = string.Empty;
		}
		return new BillingResult(_ok, p);
	}

	static void Raise(Action<BillingResult> _action, BillingResult _result)
	{
		if (_action != null)
			_action(_result);
	}
}

public class AndroidInventory
{
	readonly HashSet<string> purchased = new HashSet<string>();
	readonly List<GoogleProductTemplate> m_products = new List<GoogleProductTemplate>();

	internal bool Own(string _sku, bool _owned)
	{
		return _owned ? purchased.Add(_sku) : purchased.Remove(_sku);
	}

	public List<GoogleProductTemplate> products { get { return m_products; } }

	public GoogleProductTemplate GetProductDetails(string _sku)
	{
		return m_products.Find(p => p.SKU == _sku);
	}

	public bool IsProductPurchased(string _sku)
	{
		return purchased.Contains(_sku);
	}
}

public class BillingResult
{
	public bool isSuccess { get; private set; }
	public GooglePurchaseTemplate purchase { get; private set; }

	internal BillingResult(bool _success, GooglePurchaseTemplate _purchase)
	{
		isSuccess = _success;
		purchase = _purchase;
	}
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string signature;
}

public class GoogleProductTemplate
{
	public string SKU;
	public float Price;
	public long PriceAmountMicros;
	public string priceCurrencyCode;
	public string LocalizedPrice;
}
