// Stand-in for the app store. Nothing can be paid here: every purchase is refused as unpaid.
// Only a test's own call to MarkPaid lets one product through.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined }

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class Store
	{
		private static readonly HashSet<string> _paid = new HashSet<string>();

		/// <summary>For tests only: the next purchase of this product is paid.</summary>
		public static void MarkPaid(string productId)
		{
			_paid.Add(productId);
		}

		public static void InitiatePurchase(string productId, IStoreListener listener)
		{
			Product product = new Product { definition = new ProductDefinition { id = productId } };
			if (_paid.Remove(productId))
			{
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
			else
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
