// Stand-in for the Java side of the Android in-app billing plugin (com.plugins.inappbilling.InAppBillingBinding),
// reached through AndroidJavaClass; there is no Google Play store here. Like the Java plugin it answers the
// game's InAppBillingManager by name through UnitySendMessage, on the next frame: the session starts; the
// products asked for come back with made-up titles and prices (price tiers in the order asked); and EVERY
// purchase comes back unpaid (PurchaseProductFailed), unless a test's own call sets AnswerPaidForTests.
using UnityEngine;

namespace com.plugins.inappbilling
{
	public class InAppBillingBinding
	{
		/// <summary>The name the scene gives the GameObject with InAppBillingManager.</summary>
		public const string UnityObjectName = "InAppBillingManager";

		/// <summary>Only a test sets this; then purchases come back paid.</summary>
		public static bool AnswerPaidForTests = false;

		static readonly string[] PriceTiers = { "0.99", "1.99", "4.99", "9.99", "19.99", "49.99" };
		static InAppBillingBinding single;
		int orders;

		public static InAppBillingBinding instance()
		{
			if (single == null) single = new InAppBillingBinding();
			return single;
		}

		public void StartSession(string key)
		{
			Answer("IabInitializeSuccessfull", "billing service connected");
		}

		/// <summary>Products in the format "productIdentifier|title|description|price|currencySymbol|currencyCode|formattedPrice", joined by "||||".</summary>
		public void RequestProductData(string csvSkus)
		{
			string[] skus = csvSkus.Split(',');
			string[] products = new string[skus.Length];
			for (int i = 0; i < skus.Length; i++)
			{
				string price = PriceTiers[Mathf.Min(i, PriceTiers.Length - 1)];
				products[i] = skus[i] + "|Package " + (i + 1) + "|In-app package " + (i + 1) + "|" + price + "|$|USD|$" + price;
			}
			Answer("RequestDataSuccessfull", string.Join("||||", products));
		}

		/// <summary>Transactions in the format "productIdentifier|transactionIdentifier|receipt|quantity".</summary>
		public void BuyProduct(string sku)
		{
			orders++;
			if (AnswerPaidForTests) Answer("PurchaseProductSuccessfull", sku + "|order." + orders + "|test-receipt|1");
			else Answer("PurchaseProductFailed", sku + "|||0||||Payment declined");
		}

		static void Answer(string method, string message)
		{
			ServiceClock.After(0f, () => UnitySendMessage.Send(UnityObjectName, method, message));
		}
	}
}
