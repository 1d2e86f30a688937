using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

/// <summary>
/// Catalogue handed to Soomla. Every id here must be unique across the currency and all goods.
/// </summary>
public class IStore : IStoreAssets {
	/// <summary>
	/// Ids are consts, so static goods built further down never read an uninitialised field.
	/// Balances are stored under this string, so changing it loses existing balances.
	/// </summary>
	public const string GOLD_RHOMBUS_CURRENCY_ITEM_ID = "currency_muffin";

	/// <summary>
	/// Also used as the market product id below. It must match the product registered in the app
	/// store.
	/// </summary>
	public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";

	public const string RED_ITEM_ID = "red";
	public const string BLUE_ITEM_ID = "blue";
	public const string YELLOW_ITEM_ID = "yellow";
	public const string GREEN_ITEM_ID = "green";
	public const string AZTEC_ITEM_ID = "aztec";
	public const string BEHIND_BARS_ITEM_ID = "behind_bars";
	public const string CARPET_ITEM_ID = "carpet";
	public const string DEMON_ITEM_ID = "demon";
	public const string FRECKLED_ITEM_ID = "freckled";
	public const string KING_ITEM_ID = "king";
	public const string MARINE_ITEM_ID = "marine";
	public const string MORO_ITEM_ID = "moro";
	public const string NICKED_ITEM_ID = "nicked";
	public const string NINJA_ITEM_ID = "ninja";
	public const string PICASSO_ITEM_ID = "picasso";
	public const string RASH_ITEM_ID = "rash";
	public const string SCRAMBLED_ITEM_ID = "scrambled";
	public const string STRIPED_ITEM_ID = "striped";
	public const string COW_ITEM_ID = "cow";
	public const string CAT_ITEM_ID = "cat";
	public const string SHEEP_ITEM_ID = "sheep";
	public const string PENGUIN_ITEM_ID = "penguin";


	// Virtual Currency
	public static VirtualCurrency GOLD_RHOMBUS_CURRENCY = new VirtualCurrency(
		"Rhombus",									// name
		string.Empty,								// description
		GOLD_RHOMBUS_CURRENCY_ITEM_ID				// item id
	);

	// Virtual Goods
	public static EquippableVG RED_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"RED",										// name
		"Red",										// description
		RED_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			200											//   and amount
		))
		;
	/// <summary>
	/// CATEGORY model: equipping a good unequips the others in its category. All skins share one
	/// category, so only one skin is equipped at a time.
	/// </summary>
	public static EquippableVG BLUE_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"BLUE",										// name
		"Blue",										// description
		BLUE_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			200											//   and amount
		));
	public static EquippableVG YELLOW_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"YELLOW",										// name
		"Yellow",										// description
		YELLOW_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			200											//   and amount
		));

	public static EquippableVG GREEN_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"GREEN",										// name
		"Green",										// description
		GREEN_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			200											//   and amount
		));

	/// <summary>
	/// Price tiers in rhombus: 200 for plain colours, 400 for this pattern tier, then 750, 1000 and
	/// 1250 for the animals.
	/// </summary>
	public static EquippableVG BEHIND_BARS_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"BEHIND BARS",										// name
		"Behind Bars",										// description
		BEHIND_BARS_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			400											//   and amount
		));

	public static EquippableVG CARPET_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"CARPET",										// name
		"Carpet",										// description
		CARPET_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			400											//   and amount
		));

	public static EquippableVG STRIPED_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"STRIPED",										// name
		"Striped",										// description
		STRIPED_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			400											//   and amount
		));

	/// <summary>
	/// 750 tier: aztec, demon, freckled, marine, scrambled, nicked, king and rash.
	/// </summary>
	public static EquippableVG AZTEC_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"AZTEC",										// name
		"Ztec",										// description
		AZTEC_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	public static EquippableVG DEMON_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"DEMON",										// name
		"Demon",										// description
		DEMON_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	public static EquippableVG FRECKLED_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"FRECKLED",										// name
		"Freckled",										// description
		FRECKLED_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	public static EquippableVG MARINE_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"MARINE",										// name
		"Marine",										// description
		MARINE_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	public static EquippableVG SCRAMBLED_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"SCRAMBLED",										// name
		"Scrambled",										// description
		SCRAMBLED_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	public static EquippableVG NICKED_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"NICKED",										// name
		"Nicked",										// description
		NICKED_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	public static EquippableVG KING_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"KING",										// name
		"King",										// description
		KING_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	public static EquippableVG RASH_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"RASH",										// name
		"Rash",										// description
		RASH_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			750											//   and amount
		));

	/// <summary>
	/// 1000 tier: moro, ninja and picasso.
	/// </summary>
	public static EquippableVG MORO_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"MORO",										// name
		"Moro",										// description
		MORO_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			1000											//   and amount
		));

	public static EquippableVG NINJA_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"NINJA",										// name
		"Ninja",										// description
		NINJA_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			1000										//   and amount
		));

	public static EquippableVG PICASSO_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"PICASSO",										// name
		"Picasso",										// description
		PICASSO_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			1000										//   and amount
		));

	// ANIMALS
	public static EquippableVG CAT_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"CAT",										// name
		"Cat",										// description
		CAT_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			1250											//   and amount
		));

	/// <summary>
	/// 1250 tier: cat, cow, sheep and penguin.
	/// </summary>
	public static EquippableVG COW_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"COW",										// name
		"Cow",										// description
		COW_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			1250											//   and amount
		));

	public static EquippableVG SHEEP_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"SHEEP",										// name
		"Sheep",										// description
		SHEEP_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			1250											//   and amount
		));

	public static EquippableVG PENGUIN_GOOD = new EquippableVG (
		EquippableVG.EquippingModel.CATEGORY,			// equipping model
		"PENGUIN",										// name
		"Penguin",										// description
		PENGUIN_ITEM_ID,								// item id
		new PurchaseWithVirtualItem(	// purchase type
			GOLD_RHOMBUS_CURRENCY_ITEM_ID,				//   with virtual item (currency), with the associated item id
			1250											//   and amount
		));

	// Virtual Categories
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>(new string[]{
			RED_ITEM_ID,
			BLUE_ITEM_ID,
			YELLOW_ITEM_ID,
			GREEN_ITEM_ID,
			AZTEC_ITEM_ID,
			BEHIND_BARS_ITEM_ID,
			CARPET_ITEM_ID,
			DEMON_ITEM_ID,
			FRECKLED_ITEM_ID,
			KING_ITEM_ID,
			MARINE_ITEM_ID,
			MORO_ITEM_ID,
			NICKED_ITEM_ID,
			NINJA_ITEM_ID,
			PICASSO_ITEM_ID,
			RASH_ITEM_ID,
			SCRAMBLED_ITEM_ID,
			STRIPED_ITEM_ID,
			CAT_ITEM_ID,
			COW_ITEM_ID,
			SHEEP_ITEM_ID,
			PENGUIN_ITEM_ID,
			NO_ADS_LIFETIME_PRODUCT_ID
		})
		);

	/// <summary>
	/// A lifetime good bought with real money through the market, not with rhombus. 8.4 is the
	/// price given to Soomla for that market item. Once owned, it stays owned.
	/// </summary>
	public static LifetimeVG NO_ADS_LTVG = new LifetimeVG (
		"NO ADS",
		"No More Ads!",
		NO_ADS_LIFETIME_PRODUCT_ID,
		new PurchaseWithMarket(
			NO_ADS_LIFETIME_PRODUCT_ID,
			8.4
		));

	/** IStoreAssets **/

	public int GetVersion() {
		// Soomla compares this number with the stored catalogue. Raise it whenever goods, prices
		// or categories change so the new definitions are taken up.
		return 1;
	}

	public VirtualCurrency[] GetCurrencies() {
		// Rhombus is the only currency, and every skin price is in it.
		return new VirtualCurrency[]{GOLD_RHOMBUS_CURRENCY};
	}

	public VirtualGood[] GetGoods() {
		// Every good must be returned here, including the no-ads item. Returned order is
		// independent of category order.
		return new VirtualGood[]{RED_GOOD, GREEN_GOOD, YELLOW_GOOD, BLUE_GOOD, AZTEC_GOOD, BEHIND_BARS_GOOD, CARPET_GOOD, DEMON_GOOD,
			FRECKLED_GOOD, KING_GOOD, MARINE_GOOD, MORO_GOOD, NICKED_GOOD, NINJA_GOOD, PICASSO_GOOD, RASH_GOOD, 
			SCRAMBLED_GOOD, STRIPED_GOOD, CAT_GOOD, COW_GOOD, SHEEP_GOOD, PENGUIN_GOOD, NO_ADS_LTVG};
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{GENERAL_CATEGORY};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		// Empty, so no pack turns real money into rhombus.
		return new VirtualCurrencyPack[]{};
	}
}
