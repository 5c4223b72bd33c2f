// Stand-in for VoxelBusters' Native Plugins billing: the billing settings asset, products,
// transactions and a store that answers unpaid (a purchase fails, nothing was bought, a restore
// finds nothing). Only a test's own call can finish a purchase or a restore.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	/// <summary>The plugin's settings asset, registered with Resources at "NPSettings".</summary>
	public class NPSettings : ScriptableObject
	{
		public BillingProduct[] BillingProducts;

		public static class Billing
		{
			public static BillingProduct[] Products
			{
				get
				{
					NPSettings settings = Resources.Load("NPSettings") as NPSettings;
					return settings != null && settings.BillingProducts != null ? settings.BillingProducts : new BillingProduct[0];
				}
			}
		}
	}

	[Serializable]
	public class BillingProduct
	{
		public string Name;
		public string Description;
		public string ProductIdentifier;
		public bool IsConsumable;
	}

	public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

	public enum eBillingTransactionVerificationState { SUCCESS, FAILED }

	public class BillingTransaction
	{
		public readonly string ProductIdentifier;
		public readonly eBillingTransactionState TransactionState;
		public readonly eBillingTransactionVerificationState VerificationState;

		public BillingTransaction(string productIdentifier, eBillingTransactionState state, eBillingTransactionVerificationState verification)
		{
			ProductIdentifier = productIdentifier;
			TransactionState = state;
			VerificationState = verification;
		}
	}

	/// <summary>The store. Answers arrive on a later frame through the static events.</summary>
	public class Billing
	{
		public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
		public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
		public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

		static Billing()
		{
			PlayerLoop.Resetting += () =>
			{
				DidFinishRequestForBillingProductsEvent = null;
				DidFinishProductPurchaseEvent = null;
				DidFinishRestoringPurchasesEvent = null;
			};
		}

		public void RequestForBillingProducts(BillingProduct[] products)
		{
			PlayerLoop.NextFrame(() => DidFinishRequestForBillingProductsEvent?.Invoke(products, null));
		}

		public void BuyProduct(BillingProduct product)
		{
			PlayerLoop.NextFrame(() => DidFinishProductPurchaseEvent?.Invoke(
				new BillingTransaction(product.ProductIdentifier, eBillingTransactionState.FAILED, eBillingTransactionVerificationState.SUCCESS)));
		}

		public bool IsProductPurchased(BillingProduct product)
		{
			return false;
		}

		public void RestorePurchases()
		{
			PlayerLoop.NextFrame(() => DidFinishRestoringPurchasesEvent?.Invoke(new BillingTransaction[0], null));
		}

		/// <summary>Stand-in only, for tests: finishes a purchase of productId now.</summary>
		public static void FinishPurchaseForTest(string productId, eBillingTransactionState state, eBillingTransactionVerificationState verification)
		{
			DidFinishProductPurchaseEvent?.Invoke(new BillingTransaction(productId, state, verification));
		}

		/// <summary>Stand-in only, for tests: finishes a restore that finds these products now.</summary>
		public static void FinishRestoreForTest(params string[] productIds)
		{
			BillingTransaction[] transactions = Array.ConvertAll(productIds,
				id => new BillingTransaction(id, eBillingTransactionState.RESTORED, eBillingTransactionVerificationState.SUCCESS));
			DidFinishRestoringPurchasesEvent?.Invoke(transactions, null);
		}
	}
}
