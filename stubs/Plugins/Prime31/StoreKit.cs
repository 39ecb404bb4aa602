// Stand-ins for Prime31's StoreKitProduct and StoreKitTransaction (the Prime31 store plugin is not
// available here): plain records parsed from "|"-separated strings. The formats are this project's own:
// product "productIdentifier|title|description|price|currencySymbol|currencyCode|formattedPrice",
// transaction "productIdentifier|transactionIdentifier|base64EncodedTransactionReceipt|quantity";
// missing trailing fields stay null (quantity 1).

public class StoreKitProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string currencySymbol;
	public string currencyCode;
	public string formattedPrice;

	public static StoreKitProduct productFromString(string productString)
	{
		string[] f = (productString ?? "").Split('|');
		StoreKitProduct p = new StoreKitProduct();
		p.productIdentifier = At(f, 0);
		p.title = At(f, 1);
		p.description = At(f, 2);
		p.price = At(f, 3);
		p.currencySymbol = At(f, 4);
		p.currencyCode = At(f, 5);
		p.formattedPrice = At(f, 6);
		return p;
	}

	internal static string At(string[] fields, int i)
	{
		return i < fields.Length ? fields[i] : null;
	}

	public override string ToString()
	{
		return string.Format("<StoreKitProduct> ID: {0}, title: {1}, price: {2} ({3})", productIdentifier, title, price, formattedPrice);
	}
}

public class StoreKitTransaction
{
	public string productIdentifier;
	public string transactionIdentifier;
	public string base64EncodedTransactionReceipt;
	public int quantity = 1;

	public static StoreKitTransaction transactionFromString(string transactionString)
	{
		string[] f = (transactionString ?? "").Split('|');
		StoreKitTransaction t = new StoreKitTransaction();
		t.productIdentifier = StoreKitProduct.At(f, 0);
		t.transactionIdentifier = StoreKitProduct.At(f, 1);
		t.base64EncodedTransactionReceipt = StoreKitProduct.At(f, 2);
		int quantity;
		if (int.TryParse(StoreKitProduct.At(f, 3), out quantity)) t.quantity = quantity;
		return t;
	}

	public override string ToString()
	{
		return string.Format("<StoreKitTransaction> ID: {0}, quantity: {1}, transactionIdentifier: {2}", productIdentifier, quantity, transactionIdentifier);
	}
}
