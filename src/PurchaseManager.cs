using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the lives packs from the store; a completed purchase is handed on through
/// OnPurchaseNonConsumable, a refused one is logged.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
	public delegate void OnSuccessNonConsumable(PurchaseEventArgs args);

	public static event OnSuccessNonConsumable OnPurchaseNonConsumable;

	public void BuyNonConsumable(string productId)
	{
		Store.InitiatePurchase(productId, this);
	}

	public void ProcessPurchase(PurchaseEventArgs args)
	{
		if (OnPurchaseNonConsumable != null)
		{
			OnPurchaseNonConsumable(args);
		}
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + product.definition.id + " refused: " + reason);
	}
}
