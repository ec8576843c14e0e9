/*
 * Maps store SKUs to in-game products and drives their purchase lifecycle on Android billing and
 * iOS StoreKit. StoreAwake builds one Product per product value, re-grants saved permanent ones,
 * wires the billing callbacks and loads the store; a successful setup requests product details,
 * which FeedAllProducts pushes into each Product. Purchase sends the SKU to the Android manager
 * and shows veil_IAP until a purchase or transaction callback hides it. Each Product keeps
 * ownership in a saved PrefBool, grants content in Apply, refreshes store screens in AfterApply
 * and notifies one ProductLabel; non-permanent products are consumed after purchase so they can be
 * bought again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Purchases : MonoBehaviour 
{
	/// <summary>
	/// The numeric values are indexes into SkuList, so a new product needs the next value and its
	/// SKU appended at the same position; Unknown (-1) marks a SKU that matched no entry.
	/// </summary>
	public enum Products
	{
		Unknown			= -1,
		NoAds			= 0,
		DoubleStars		= 1,
		Supporter		= 2,
		Colors			= 3,
		Frog			= 4,
		Pirate			= 5,
		ColorsOffer		= 6,
		FrogOffer		= 7,
		PirateOffer		= 8,
		Icecream		= 9,
		Penguin			= 10,
		Pika			= 11,
		BlackCat		= 12,
		BabySeal		= 13,
		NurseBay		= 14,
		Chocolate		= 15,
		Pack1			= 16,
		Pack2			= 17,
		Sins			= 18,
		Halloween		= 19,
		Runes2			= 20,
		Naishys			= 21,
		Dsimphony		= 22,
		Polar			= 23,
		Catbunny		= 24,
		Pajama			= 25,
		Xmastree		= 26,
		Reindeer		= 27,
		Runes3			= 28,
		Runes4			= 29,
		Cow				= 30,
		Tiger			= 31,
		Dino			= 32,
		Dragon			= 33,
		Goat			= 34,
		Raccoon			= 35,
		Sheep			= 36,
		Sleepy			= 37,
		SquidPig		= 38,
		Bear			= 39,
		Vanilla			= 40,
		Whale			= 41,
		Bot				= 42,
		Chicken			= 43,
		PackYT			= 44,
		Zombie			= 45,
		Mummy			= 46,
		Wrath			= 47,
		Greed			= 48,
		Envy			= 49,
		Lust			= 50,
		Sloth			= 51,
		Pride			= 52,
		Gluttony		= 53,
		Rudolf			= 54,
	}

	public static BillingResult inventory;

	/// <summary>
	/// Filled by InitializeProducts with an entry for every value except Unknown; lookups index it
	/// directly, so a missing key throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<Products, Product> products;

	/// <summary>
	/// Builds a new array on each call; position i holds the store SKU of the product whose value
	/// is i, e.g. index 4 gives "frog" for Products.Frog. GetSku and GetProduct both depend on this
	/// order.
	/// </summary>
	public	static	string[]	SkuList()
	{
		return	new	string[]	{	"noads",
										"stardoubler",
										"supporter",
										"colors",
										"frog",
										"pirate",
										"colorsoffer",
										"frogoffer",
										"pirateoffer",
										"icecream",
										"penguin",
										"pika",
										"blackcat",
										"babyseal",
										"nursebay",
										"chocolate",
										"pack1",
										"pack2",
										"sins",
										"halloween",
										"runes2",
										"ytbunny",
										"ytcat",
										"polar",
										"catbunny",
										"pajama",
										"xmastree",
										"reindeer",
										"runes3",
										"runes4",
										"sweetsins.cow",
										"sweetsins.tiger",
										"sweetsins.dino",
										"sweetsins.dragon",
										"sweetsins.goat",
										"sweetsins.raccoon",
										"sweetsins.sheep",
										"sweetsins.sleepy",
										"sweetsins.squidpig",
										"sweetsins.teddy",
										"sweetsins.vainilla",
										"sweetsins.whale",
										"sweetsins.bot",
										"sweetsins.chicken",
										"sweetsins.naidsy",
										"sweetsins.zombie",
										"sweetsins.mummy",
										"sweetsins.wrath",
										"sweetsins.greed",
										"sweetsins.envy",
										"sweetsins.lust",
										"sweetsins.sloth",
										"sweetsins.pride",
										"sweetsins.gluttony",
										"sweetsins.rudolf"};
	}
	
	/// <summary>
	/// Starts an Android billing flow for the product's SKU and shows the IAP veil, which the
	/// purchase or transaction callback hides again.
	/// </summary>
	public	static	void	Purchase(Products	_product)
	{
		AndroidInAppPurchaseManager.Instance.Purchase(GetSku(_product));
		StoreGeneral.instance.veil_IAP.SetActive(true);
	}

	/// <summary>
	/// Indexes SkuList by the enum value, so Products.Unknown (-1) is not a valid argument.
	/// </summary>
	public	static	string	GetSku(Products	_product)
	{
		string[]	skus	=	SkuList();
		return	skus[(int)_product];
	}

	/// <summary>
	/// Linear search over SkuList; a SKU that matches no entry yields Products.Unknown.
	/// </summary>
	public	static	Products	GetProduct(string	_sku)
	{
		Products	product	=	Products.Unknown;
		string[]	skus	=	SkuList();
		for(int	i=0;i<skus.Length;i++)
		{
			if(_sku == skus[i])
				product = (Products)i;
		}
		return	product;
	}
	
	/// <summary>
	/// Asks the iOS purchase manager to restore earlier purchases.
	/// </summary>
	public	static	void	Restore()
	{
		IOSInAppPurchaseManager.Instance.RestorePurchases();
	}

	/// <summary>
	/// Counts down seven days from the saved "initDay": with initDay 100 and today 103 it returns
	/// 4, reaching 0 at day 107 and going negative after.
	/// </summary>
	public	static	int	GetSupporter()
	{
		int	supporter	=	7;
		
		supporter	-=	DailyRewardStats.GetToday() - SaveCentral.GetInt("initDay");
		
		return supporter;
	}


	/// <summary>
	/// The bool is the permanent flag; it is false only for Runes2, Runes3, Runes4 and PackYT,
	/// which are consumed after purchase and can be bought repeatedly.
	/// </summary>
	static	void	InitializeProducts()
	{
		products =	new	Dictionary<Products, Product>();
		
		products.Add(Products.Pirate, new Product(Products.Pirate, true));
		products.Add(Products.PirateOffer, new Product(Products.PirateOffer, true));
		products.Add(Products.DoubleStars, new Product(Products.DoubleStars, true));
		products.Add(Products.Frog, new Product(Products.Frog, true));
		products.Add(Products.FrogOffer, new Product(Products.FrogOffer, true));
		products.Add(Products.NoAds, new Product(Products.NoAds, true));
		products.Add(Products.Sheep, new Product(Products.Sheep, true));
		products.Add(Products.Pack1, new Product(Products.Pack1, true));
		products.Add(Products.Pack2, new Product(Products.Pack2, true));
		products.Add(Products.Supporter, new Product(Products.Supporter, true));
		products.Add(Products.Naishys, new Product(Products.Naishys, true));
		products.Add(Products.Dsimphony, new Product(Products.Dsimphony, true));
		
		products.Add(Products.Sleepy, new Product(Products.Sleepy, true));
		products.Add(Products.SquidPig, new Product(Products.SquidPig, true));
		products.Add(Products.Goat, new Product(Products.Goat, true));
		products.Add(Products.Bot, new Product(Products.Bot, true));
		products.Add(Products.Whale, new Product(Products.Whale, true));
		products.Add(Products.Dragon, new Product(Products.Dragon, true));
		products.Add(Products.Bear, new Product(Products.Bear, true));
		products.Add(Products.Polar, new Product(Products.Polar, true));
		products.Add(Products.Icecream, new Product(Products.Icecream, true));
		products.Add(Products.Chocolate, new Product(Products.Chocolate, true));
		products.Add(Products.Vanilla, new Product(Products.Vanilla, true));
		products.Add(Products.Raccoon, new Product(Products.Raccoon, true));
		products.Add(Products.Cow, new Product(Products.Cow, true));
		products.Add(Products.Dino, new Product(Products.Dino, true));
		products.Add(Products.Tiger, new Product(Products.Tiger, true));
		products.Add(Products.Penguin, new Product(Products.Penguin, true));
		products.Add(Products.Pika, new Product(Products.Pika, true));
		products.Add(Products.Catbunny, new Product(Products.Catbunny, true));
		products.Add(Products.BabySeal, new Product(Products.BabySeal, true));
		products.Add(Products.NurseBay, new Product(Products.NurseBay, true));
		products.Add(Products.BlackCat, new Product(Products.BlackCat, true));
		products.Add(Products.Chicken, new Product(Products.Chicken, true));
		products.Add(Products.Halloween, new Product(Products.Halloween, true));
		products.Add(Products.Pajama, new Product(Products.Pajama, true));
		products.Add(Products.Xmastree, new Product(Products.Xmastree, true));
		products.Add(Products.Reindeer, new Product(Products.Reindeer, true));

		products.Add(Products.Colors, new Product(Products.Colors, true));
		products.Add(Products.ColorsOffer, new Product(Products.ColorsOffer, true));
		products.Add(Products.Sins, new Product(Products.Sins, true));
		products.Add(Products.Runes2, new Product(Products.Runes2, false));
		products.Add(Products.Runes3, new Product(Products.Runes3, false));
		products.Add(Products.Runes4, new Product(Products.Runes4, false));
		products.Add(Products.PackYT, new Product(Products.PackYT, false));
		
		products.Add(Products.Zombie, new Product(Products.Zombie, true));
		products.Add(Products.Mummy, new Product(Products.Mummy, true));
		products.Add(Products.Wrath, new Product(Products.Wrath, true));
		products.Add(Products.Greed, new Product(Products.Greed, true));
		products.Add(Products.Envy, new Product(Products.Envy, true));
		products.Add(Products.Lust, new Product(Products.Lust, true));
		products.Add(Products.Sloth, new Product(Products.Sloth, true));
		products.Add(Products.Pride, new Product(Products.Pride, true));
		products.Add(Products.Gluttony, new Product(Products.Gluttony, true));
		
		products.Add(Products.Rudolf, new Product(Products.Rudolf, true));
		
		// Check runs only once every entry exists, so saved permanent ownership is granted at
		// startup before the store answers.
		foreach(var product in products)
		{
			product.Value.Check();
		}	
	}

	/// <summary>
	/// Days left of a seven-day window counted from the saved "offerDay" in seconds; integer
	/// division drops partial days, so 2.5 days (216000 s) gives 7 - 2 = 5.
	/// </summary>
	public static int OfferDays()
	{
		int	supporter	=	7;
		int n	=	PetStats.NowSeconds() - SaveCentral.GetInt("offerDay");
		n/=86400;
		supporter-=n;
		return supporter;
	}
	/// <summary>
	/// Products must exist before the callbacks are wired, since every callback indexes the
	/// products dictionary; LoadStore then starts setup, which answers in OnBillingConnected.
	/// </summary>
	public	void	StoreAwake()
	{
		InitializeProducts();
		
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		
		AndroidInAppPurchaseManager.Instance.LoadStore();
	}

	/// <summary>
	/// Detaches itself so it runs once; on success it chains to product detail retrieval, answered
	/// in OnRetrieveProductsFinised. On failure nothing further happens and prices stay unset.
	/// </summary>
	static void OnBillingConnected(BillingResult result) 
	{
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if(result.isSuccess) 
		{
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
		}
	}
	
	/// <summary>
	/// StoreKit counterpart of billing setup: detaches itself, then feeds prices on success or logs
	/// the error code and description.
	/// </summary>
	static void OnStoreKitInitComplete(ISN_Result result) 
	{ 
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
		
		if(result.IsSucceeded) 
			FeedAllProductsIOS();
		else
			Debug.Log("StoreKit Init Failed.  Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Description);
	}


	/// <summary>
	/// Detaches itself, logs every SKU the store returned, then copies the details into the Product
	/// objects.
	/// </summary>
	static void OnRetrieveProductsFinised(BillingResult result) 
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		if(result.isSuccess) 
		{
			foreach(GoogleProductTemplate iter in AndroidInAppPurchaseManager.Instance.inventory.products)
			{
				Debug.Log(iter.SKU);
			}
			FeedAllProducts();
		} else {
		}
	
	}
	
	
	/// <summary>
	/// For each SKU with store details, pushes price, ownership and currency into its Product; SKUs
	/// the store did not return are skipped and keep their defaults.
	/// </summary>
	static void FeedAllProducts()
	{
		string[]	skus	=	SkuList();
		foreach(var	sku in skus)
		{
			GoogleProductTemplate	pTmp	=	AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails(sku);
			Products	product	=	GetProduct(sku);
			if(pTmp	!=	null)
			{
				products[product].Feed
				(
					pTmp.Price.ToString(),
					AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(sku),
					pTmp.priceCurrencyCode,
					pTmp.PriceAmountMicros.ToString(),
					pTmp.LocalizedPrice
				);
				
				// A non-permanent product still owned here is consumed; Feed does not Apply
				// non-permanent products, so this only clears ownership without granting the
				// content again.
				if(products[product].permanent == false
					&&
					products[product].purchased.content)
				{
					AndroidInAppPurchaseManager.Instance.Consume(sku);
				}
			}
		}
	}


	/// <summary>
	/// Same walk as FeedAllProducts for StoreKit, but only prices and currency are set; ownership
	/// and consumption are not touched.
	/// </summary>
	static void FeedAllProductsIOS()
	{
		string[]	skus	=	SkuList();
		foreach(var	sku in skus)
		{
			IOSProductTemplate	product	=	IOSInAppPurchaseManager.Instance.GetProductById(sku);
			Products	prod	=	GetProduct(sku);
			if(product	!=	null)
			{
				
				products[prod].FeedIOS
				(
					product.LocalizedPrice,
					product.CurrencyCode,
					product.Price.ToString()
				);
				

				
			}
		}
	}

	/// <summary>
	/// Handles one StoreKit transaction and hides the IAP veil afterwards in every state. An
	/// identifier outside SkuList resolves to Unknown and fails the dictionary lookup.
	/// </summary>
	static void OnTransactionComplete(IOSStoreKitResult responce) 
	{
		Debug.Log("OnTransactionComplete: " + responce.ProductIdentifier);
		Debug.Log("OnTransactionComplete: state: " + responce.State);
		
		Product	product	=	products[GetProduct(responce.ProductIdentifier)];

		switch (responce.State) 
		{
			// A new purchase grants the product and sends analytics; a restore below grants it
			// without any analytics events.
			case InAppPurchaseState.Purchased:
				product.Purchase();

				AnalyticsSS.DoEvent("firstpurchase",		0);
				AnalyticsSS.DoEvent("firstpurchase_IOS", 	0);
				AnalyticsSS.DoEvent("firstpurchase_"+product.sku, 0);
				
				AnalyticsSS.Purchase(product.sku);
				AnalyticsSS.Business(product);


				// If the pirate or frog popup flag is set when its product is bought, the sale is
				// credited to that popup once and the flag is cleared.
				if(product.sku == "pirate" || product.sku == "pirateoffer")
				{
					if(PetPiratePopup.railed)
					{
						AnalyticsSS.DoEvent("popuppirate", 0);
						PetPiratePopup.railed	=	false;
					}
				}
				if(product.sku == "frog" || product.sku == "frogoffer")
				{
					if(PetGreenFirePopup.railed)
					{
						AnalyticsSS.DoEvent("popupfrog", 0);
						PetGreenFirePopup.railed	=	false;
					}
				}
			break;
			
			case InAppPurchaseState.Restored:
				product.Purchase();
			break;
			
			// Deferred transactions grant nothing; Delay only writes the saved pending flag and
			// refreshes the label.
			case InAppPurchaseState.Deferred:
				product.Delay();
			break;

			case InAppPurchaseState.Failed:
				Debug.Log("Transaction failed with error, code: " + responce.Error.Code);
				Debug.Log("Transaction failed with error, description: " + responce.Error.Description);
			break;
		}
		
		StoreGeneral.instance.veil_IAP.SetActive(false);
	}

	/// <summary>
	/// The veil is hidden on success and on failure alike, while only success grants the product.
	/// </summary>
	static void OnProductPurchased(BillingResult result) 
	{
		if(result.isSuccess) 
		{
			OnProcessingPurchasedProduct(result.purchase);
		} else 
		{
		}
		StoreGeneral.instance.veil_IAP.SetActive(false);
	}
	
	/// <summary>
	/// Runs after the store finishes a consumption; success clears ownership so the consumable can
	/// be purchased again.
	/// </summary>
	static void OnProductConsumed(BillingResult result) 
	{
		if(result.isSuccess) 
		{
			OnProcessingConsumeProduct (result.purchase);
		} else {
		}
	}

	/// <summary>
	/// Grants a product by SKU with no store transaction, through the same Purchase path; _sku must
	/// be in SkuList, since Unknown has no entry in products.
	/// </summary>
	public	static	void	ProcessCode(string	_sku)
	{
		Products	product	=	GetProduct(_sku);
		Product	prod	=	products[product];
		prod.Purchase();
	}
	
	/// <summary>
	/// Sends first-purchase analytics, grants the product, reports revenue with the purchase
	/// signature, then requests consumption for non-permanent products; that completes in
	/// OnProductConsumed, which resets ownership.
	/// </summary>
	static void OnProcessingPurchasedProduct(GooglePurchaseTemplate _purchase)
	{
		Products	product	=	GetProduct(_purchase.SKU);
		Product	prod	=	products[product];
		
		AnalyticsSS.DoEvent("firstpurchase", 		0);
		AnalyticsSS.DoEvent("firstpurchase_android", 0);
		AnalyticsSS.DoEvent("firstpurchase_" + _purchase.SKU, 0);
		AnalyticsSS.Purchase(_purchase.SKU);
		
		prod.Purchase();
		AnalyticsSS.PurchaseUnity(prod, null, _purchase.signature);
		AnalyticsSS.Business(prod);
		
		if(!prod.permanent)
		AndroidInAppPurchaseManager.Instance.Consume(prod.sku);
	}

	static void OnProcessingConsumeProduct(GooglePurchaseTemplate _purchase)
	{
		Products	product	=	GetProduct(_purchase.SKU);
		Product	prod	=	products[product];
		
		prod.Consume();
	}
}


/// <summary>
/// One store product: SKU, permanence, price fields and saved ownership flag, with the game content
/// granted in Apply and the UI refresh done in AfterApply.
/// </summary>
public class Product
{	
	/// <summary>
	/// Offset into the localized texts: name reads entry nameIndex plus the enum value, so Frog (4)
	/// reads entry 176.
	/// </summary>
	private	const	int	nameIndex	=	172;

	public	string	sku;

	/// <summary>
	/// Only one label is kept; Subscribe replaces any earlier one.
	/// </summary>
	private	ProductLabel subscriber;

	public	bool	permanent;

	/// <summary>
	/// price is the store's localized string, priceNC keeps only digits, commas and points from the
	/// raw price, and cents is the price in hundredths.
	/// </summary>
	public	string	price;
	public	string	priceNC;
	public	int		cents;
	public	string	currency = string.Empty;

	public	bool	initialized;
	
	public	PrefBool	purchased;	
	public	PrefBool	pending;	
	
	public	Purchases.Products	product	=	Purchases.Products.Unknown;

	public Product(Purchases.Products _product, bool _permanent)
	{
		product		=	_product;
		sku			=	Purchases.GetSku(_product);
		permanent	=	_permanent;

		// SaveCentral must hold a PrefBool under this SKU: the as-cast gives null otherwise, and
		// every later SetValue call needs it.
		purchased	=	SaveCentral.GetPref(sku) as PrefBool;
	}
	
	
	public	string	name
	{
		get
		{
			return	Localization.GetText(nameIndex + (int)product);
		}
		set{}
	}
	
	/// <summary>
	/// At startup, grants a permanent product again when its saved bool is true; non-permanent
	/// products are left alone.
	/// </summary>
	public	void	Check()
	{
		if(permanent)
		{
			bool	b	=	SaveCentral.GetBool(sku);
			if(b != false)
			{
				purchased.SetValue(true);
				Apply();
			}
		}
	}

	public	void	Subscribe(ProductLabel _subscriber)
	{
		subscriber	=	_subscriber;
	}
	
	/// <summary>
	/// Marks owned, notifies the label, grants content, then refreshes store screens; Apply runs
	/// before AfterApply so the refreshed views see the new state.
	/// </summary>
	public	void	Purchase()
	{
		purchased.SetValue(true);
		
		if(permanent)
		{
			purchased.SetValue(true);
		}
		
		Changed();
		Apply();
		AfterApply();
	}

	/// <summary>
	/// Products without their own branch fall to the final loop, which hatches every pet whose
	/// product info names this product. Permanent products reach here from Check, Feed and
	/// Purchase, so their branches can run more than once.
	/// </summary>
	void	Apply()
	{
		if(product == Purchases.Products.Pack1)
		{
			Stats.pack1	=	true;
			
			// Pets already available are skipped, so a repeated application does not buy them
			// again.
			if(!PetStats.PetAvailable(8))
			{
				PetStats.PurchaseEgg(8);
			}
			if(!PetStats.PetAvailable(9))
			{
				PetStats.PurchaseEgg(9);
			}
			if(!PetStats.PetAvailable(15))
			{
				PetStats.PurchaseEgg(15);
			}
			
			
		}else if(product == Purchases.Products.Runes2)
		{
			// Feather amounts for the rune packs: Runes2 60, Runes3 150, Runes4 400; these are
			// granted only through Purchase, since Check and Feed apply permanent products only.
			Stats.AddFeathers(60);
		}else if(product == Purchases.Products.Runes3)
		{
			Stats.AddFeathers(150);
		}else if(product == Purchases.Products.Runes4)
		{
			Stats.AddFeathers(400);
		}else if(product == Purchases.Products.Supporter)
		{
			// The "sappl" flag makes the Supporter reward a one-time grant even though the product
			// is applied again on later launches.
			if(!SaveCentral.GetBool("sappl"))
			{
				Stats.AddFeathers(50);
				Stats.AddSouls(5000);
				PetStats.OpenEgg(6);
				SaveCentral.SetBool("sappl", true);
			}
		}else if(product == Purchases.Products.NoAds
			||
			product == Purchases.Products.Frog
			||
			product == Purchases.Products.FrogOffer)
		{
			PetStats.PurchaseEgg(8);
		}else if(product == Purchases.Products.DoubleStars
			||
			product == Purchases.Products.Pirate
			||
			product == 	 Purchases.Products.PirateOffer)
		{
			PetStats.PurchaseEgg(9);
		}else if(product == Purchases.Products.Colors
			||
			product == 	 Purchases.Products.ColorsOffer)
		{
			Stats.allColors	=	true;
		}else if(product == Purchases.Products.Pack2)
		{
			
			Stats.pack2	=	true;
			
			if(!PetStats.PetAvailable(33))
			{
				PetStats.PurchaseEgg(33);
			}
			if(!PetStats.PetAvailable(34))
			{
				PetStats.PurchaseEgg(34);
			}
			
		}else if(product == Purchases.Products.PackYT)
		{
			Stats.packYT	=	true;
			
			if(!PetStats.PetAvailable(19))
			{
				PetStats.PurchaseEgg(19);
			}
			if(!PetStats.PetAvailable(20))
			{
				PetStats.PurchaseEgg(20);
			}
			
		}else	if(product == Purchases.Products.Sins)
		{
			
			// For characters 0 to 8, sets each "didPopup" flag to true exactly when that character
			// is still locked, before allSins is set.
			for(int	i=0;i<9;i++)
			{
				PrefBoolArray	pref	=	SaveCentral.GetPref("didPopup") as PrefBoolArray;
				pref.prefs[i].SetValue(!Stats.CharacterUnlocked(i));
			}
			
			Stats.allSins	=	true;
			
		}else
		{
			for(int	i=0;i<PetStats.petNum;i++)
			{
				if(product == PetStats.GetProductInfo(i).prProduct)
				{
					PetStats.PurchaseEgg(i);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the open store screens: the editor section if active, the meemos list, and the
	/// home view, then checks achievement announcements for the two listed values.
	/// </summary>
	void	AfterApply()
	{
		Purchases.Products p	=	product;
		
		if(StoreGeneral.instance.currentSection != null)
		if(StoreGeneral.instance.currentSection.GetComponent<EditorSection>()!=null)
		if(	StoreGeneral.instance.editor_C.isActiveAndEnabled)
		StoreGeneral.instance.editor_C.Show();
		

		
		if(StoreGeneral.instance.m_meemos != null)
		if(StoreGeneral.instance.meemos_C.gameObject.activeSelf)
		{
			// Packs grant several pets, so the whole list is rebuilt; products with no case below
			// get only the label update.
			if(product == Purchases.Products.Pack1
				||
				product == Purchases.Products.Pack2)
			{
				StoreGeneral.instance.meemos_C.Make(true);
			}else{
		
				p	=	product;
				switch(p)
				{
					case Purchases.Products.BabySeal:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Seal);
					break;
					case Purchases.Products.BlackCat:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.BlackCat);
					break;
					case Purchases.Products.Chocolate:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Chocolate);
					break;
					case Purchases.Products.Frog:
					case Purchases.Products.FrogOffer:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Frog);
					break;
					case Purchases.Products.Icecream:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Icecream);
					break;
					case Purchases.Products.NurseBay:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.RoboNurse);
						break;
					case Purchases.Products.Penguin:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Penguin);
						break;
					case Purchases.Products.Pika:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.ElectroRat);
						break;
					case Purchases.Products.Pirate:
					case Purchases.Products.PirateOffer:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Pirate);
					break;
					
					case Purchases.Products.Halloween:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Halloween);
					break;
					
					case Purchases.Products.Zombie:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Zombie);
					break;
					case Purchases.Products.Mummy:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Mummy);
					break;
					case Purchases.Products.Wrath:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Wrath);
					break;
					case Purchases.Products.Greed:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Greed);
					break;
					case Purchases.Products.Envy:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Envy);
					break;
					case Purchases.Products.Lust:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Lust);
					break;
					case Purchases.Products.Sloth:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Sloth);
					break;
					case Purchases.Products.Pride:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Pride);
					break;
					case Purchases.Products.Gluttony:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Gluttony);
					break;
					
					case Purchases.Products.Naishys:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Naishys);
					break;
					
					case Purchases.Products.Dsimphony:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Dsimphony);
					break;
					
					case Purchases.Products.Polar:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Polar);
					break;
					case Purchases.Products.Catbunny:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Catbunny);
					break;
					
					case Purchases.Products.Reindeer:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Reindeer);
					break;
					
					case Purchases.Products.Pajama:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.Pajama);
					break;
					
					case Purchases.Products.Xmastree:
						StoreGeneral.instance.meemos_C.GoAndShine(PetStats.PetEnum.XmasTree);
					break;
				}
			}
			StoreGeneral.instance.meemos_C.UpdateLabel(true);
		}
		
		if(StoreGeneral.instance.home.isActiveAndEnabled)
		{
			StoreGeneral.instance.home.Refresh();
		}
		
		Achievements.CheckAnnounce(new MissionManagement.Values[]{
			MissionManagement.Values.LifetimeGreenfire,
			MissionManagement.Values.GetPremiumPet}
		);
	}

	/// <summary>
	/// Clears ownership after the store confirms consumption; content already granted is not taken
	/// back.
	/// </summary>
	public void	Consume()
	{
		purchased.SetValue(false);
		
		Changed();
	}

	/// <summary>
	/// Run for deferred StoreKit transactions: writes false to the saved flag sku + "_p" (e.g.
	/// "frog_p") and refreshes the label, granting nothing.
	/// </summary>
	public void	Delay()
	{
		SaveCentral.SetBool(sku + "_p", false);
		Changed();
	}

	void	Changed()
	{
		if(subscriber != null)
		{
			subscriber.Refresh();
		}
	}
	
	/// <summary>
	/// _micros is the price in millionths, so dividing by 10000 gives hundredths: 1990000 becomes
	/// 199. An unparsable value leaves cents at 0.
	/// </summary>
	public void	Feed(string _price, bool _purchased, string _currency, string _micros, string _localPrize)
	{
		currency	=	_currency;
		price		=	_localPrize;
		
		purchased.SetValue(_purchased);
		
		initialized	=	true;
		priceNC		=	string.Empty;
		
		double cts = 0;
		
		if(double.TryParse(_micros, out cts)) cts /= 10000;
		
		cents		=	(int)(cts);
		
		// Keeps ASCII digits (48 to 57), comma (44) and point (46), so a raw price "€1,99" becomes
		// "1,99".
		foreach(char c in _price)
		{
			int n = (int)c;
			
			if((n >= 48 && n <= 57) || n == 44 || n == 46)
			{
				priceNC	+= c;
			}
		}
		
		// Store-confirmed ownership grants permanent content here as well as in Check.
		if(permanent)
			if(_purchased)
				Apply();
		
		Changed();
	}

	/// <summary>
	/// _priceOnly is parsed and floored to hundredths, so "2.5" yields 250; ownership is left
	/// unchanged.
	/// </summary>
	public void	FeedIOS(string _price, string _currency, string _priceOnly)
	{
		currency	=	_currency;
		price		=	_price;
		

		initialized	=	true;
		
		float cts	=	float.Parse(_priceOnly);
		cents		=	Mathf.FloorToInt(cts * 100.0f);
		
		Changed();
	}

	
	
	
}
