/*
 * Button handler that passes its good to ShopManager.OnBuy.
 */
using UnityEngine;
using Soomla.Store;

public class ItemObject : MonoBehaviour {

	public VirtualGood item;

	public ShopManager shopManager;

	public void OnClick()
	{
		this.shopManager.OnBuy(item, this.gameObject);
	}
} 
