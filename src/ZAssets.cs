using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// Store definition handed to SoomlaStore.Initialize. Other code finds these items by their id
/// strings, so an id changed here must also change wherever it is looked up, such as the gold
/// packs that data buys.
/// </summary>
public class ZAssets : IStoreAssets {
	/// <summary>
	/// Currency item ids. Each pack below names its currency by one of these, which ties the pack's
	/// amount to that balance.
	/// </summary>
	public const string CREDIT_ITEM_ID = "credit";
	public const string GOLD_ITEM_ID = "gold";
	/// <summary>
	/// Product ids passed to PurchaseWithMarket, one per pack, each reused as that pack's item id.
	/// </summary>
	public const string credit_pack_1_PRODUCT_ID = "credit_pack_1";
	public const string credit_pack_2_PRODUCT_ID = "credit_pack_2";
	public const string credit_pack_3_PRODUCT_ID = "credit_pack_3";
	public const string gold_pack_0_PRODUCT_ID = "gold_pack_0";
	public const string gold_pack_1_PRODUCT_ID = "gold_pack_1";
	public const string gold_pack_2_PRODUCT_ID = "gold_pack_2";
	public const string gold_pack_3_PRODUCT_ID = "gold_pack_3";

	/** Virtual Currencies **/

	public static VirtualCurrency CREDIT = new VirtualCurrency(
		"Credit"                              					    , 		// name
		""                                                	 		, 		// description
		"credit"												  		  		// item id
	);

	/// <summary>
	/// Second currency. data reads its balance and grants it directly.
	/// </summary>
	public static VirtualCurrency GOLD = new VirtualCurrency(
		"Gold"                              					    , 		// name
		""                                                	 		, 		// description
		"gold"												  		  		// item id
	);

	/** Virtual Currency Packs **/

	public static VirtualCurrencyPack credit_pack_1 = new VirtualCurrencyPack(
		"Credit Pack I"                                               , 		// name
		"Credit Pack I"            										    , 		// description
		"credit_pack_1"                                       				    , 		// item id
		25,                                                             				// number of currencies in the pack
		CREDIT_ITEM_ID,                                                 				// the currency associated with this pack
		new PurchaseWithMarket(credit_pack_1_PRODUCT_ID, 625d)
	);

	/// <summary>
	/// 150 credits for 3125 is about 20.8 per credit, against 25 per credit in pack I (625 / 25).
	/// </summary>
	public static VirtualCurrencyPack credit_pack_2 = new VirtualCurrencyPack(
		"Credit Pack II"                                               , 		// name
		"Credit Pack II"            										    , 		// description
		"credit_pack_2"                                       				    , 		// item id
		150,                                                             				// number of currencies in the pack
		CREDIT_ITEM_ID,                                                 				// the currency associated with this pack
		new PurchaseWithMarket(credit_pack_2_PRODUCT_ID, 3125d)
	);

	/// <summary>
	/// 850 credits for 12500 is about 14.7 per credit.
	/// </summary>
	public static VirtualCurrencyPack credit_pack_3 = new VirtualCurrencyPack(
		"Credit Pack III"                                               , 		// name
		"Credit Pack III"            										    , 		// description
		"credit_pack_3"                                       				    , 		// item id
		850,                                                             				// number of currencies in the pack
		CREDIT_ITEM_ID,                                                 				// the currency associated with this pack
		new PurchaseWithMarket(credit_pack_3_PRODUCT_ID, 12500d)
	);

	/// <summary>
	/// 100 gold for 125 is 1.25 per gold.
	/// </summary>
	public static VirtualCurrencyPack gold_pack_0 = new VirtualCurrencyPack(
		"Gold Pack 0"                                               , 		// name
		"Gold Pack 0"            										    , 		// description
		"gold_pack_0"                                       				    , 		// item id
		100,                                                             				// number of currencies in the pack
		GOLD_ITEM_ID,                                                 				// the currency associated with this pack
		new PurchaseWithMarket(gold_pack_0_PRODUCT_ID, 125d)
	);

	public static VirtualCurrencyPack gold_pack_1 = new VirtualCurrencyPack(
		"Gold Pack I"                                               , 		// name
		"Gold Pack I"            										    , 		// description
		"gold_pack_1"                                       				    , 		// item id
		1000,                                                             				// number of currencies in the pack
		GOLD_ITEM_ID,                                                 				// the currency associated with this pack
		new PurchaseWithMarket(gold_pack_1_PRODUCT_ID, 625d)
	);

	public static VirtualCurrencyPack gold_pack_2 = new VirtualCurrencyPack(
		"Gold Pack II"                                               , 		// name
		"Gold Pack II"            										    , 		// description
		"gold_pack_2"                                       				    , 		// item id
		5000,                                                             				// number of currencies in the pack
		GOLD_ITEM_ID,                                                 				// the currency associated with this pack
		new PurchaseWithMarket(gold_pack_2_PRODUCT_ID, 1250d)
	);

	/// <summary>
	/// 10000 gold for 12500 is 1.25 per gold.
	/// </summary>
	public static VirtualCurrencyPack gold_pack_3 = new VirtualCurrencyPack(
		"Gold Pack III"                                               , 		// name
		"Gold Pack III"            										    , 		// description
		"gold_pack_3"                                       				    , 		// item id
		10000,                                                             				// number of currencies in the pack
		GOLD_ITEM_ID,                                                 				// the currency associated with this pack
		new PurchaseWithMarket(gold_pack_3_PRODUCT_ID, 12500d)
	);

	/** Virtual Categories **/
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General"             , new List<string>{"credit_pack_1","credit_pack_2","credit_pack_3","gold_pack_0","gold_pack_1","gold_pack_2","gold_pack_3"}
	);


	/// <summary>
	/// Soomla uses this number to tell whether the stored asset set has changed. Raise it when
	/// items here change.
	/// </summary>
	public int GetVersion() {
		return 0;
	}

    public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{CREDIT, GOLD};
	}

	/// <summary>
	/// No goods are defined, so the store sells only currency packs.
	/// </summary>
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{};
	}

	/// <summary>
	/// Packs are registered from this list. data buys gold_pack_0 to gold_pack_2 by id, so those
	/// must stay in it.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{credit_pack_1, credit_pack_2, credit_pack_3, gold_pack_0, gold_pack_1, gold_pack_2, gold_pack_3};
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{GENERAL_CATEGORY};
	}
}
