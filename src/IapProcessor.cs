/*
 * Listens for non-consumable purchases and gives the entry screen the tier number, 1 to 3, that
 * matches the product id.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class IapProcessor : MonoBehaviour {

	void Awake () 
	{
		PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;
	}

	void PurchaseManager_OnPurchaseNonConsumable (PurchaseEventArgs args)
	{
		switch (args.purchasedProduct.definition.id)
		{
		case "iap_1":
			Entry.This.userInterface_Entry.Action_Iap(1);
			break;
		case "iap_2":
			Entry.This.userInterface_Entry.Action_Iap(2);
			break;
		case "iap_3":
			Entry.This.userInterface_Entry.Action_Iap(3);
			break;
		// Any other product id is ignored.
		default:
			break;
		}
	}
}
