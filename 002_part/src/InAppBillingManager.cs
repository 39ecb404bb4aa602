/*
 * Receives the billing plugin's results as named methods that take one string. It parses each
 * string, updates InAppBillingBinding's flags and raises a matching static event. Multi-part
 * payloads are separated by "||||". Awake starts the session, and a successful initialize then
 * requests the product data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAppBillingManager : MonoBehaviour 
{
	void Awake()
	{
		gameObject.name = name;
		InAppBillingBinding.StartSession();
	}
	
	
	
	public static event Action<string> OnIntializeSuccessful;	
	void IabInitializeFailed(string result)
	{
		Debug.Log("In App Billing: Initialize Failed: Result:"+result);
		if(OnIntializeFailed != null) OnIntializeFailed(result);
	}	
	public static event Action<string> OnIntializeFailed;
	/// <summary>
	/// Product data is requested here because, before this flag was set, the binding's own calls
	/// skipped the request.
	/// </summary>
	void IabInitializeSuccessfull(string result)
	{
		Debug.Log("In App Billing: Initialize Successfull: Result:"+result);
		InAppBillingBinding.initialized = true;
		
		InAppBillingBinding.RequestProductData();
		
		if(OnIntializeSuccessful != null) OnIntializeSuccessful(result);
	}
			
	
	
	
	public static event Action<List<StoreKitProduct>> OnProductReciveSuccessful;	
	void RequestDataFailed(string error)
	{
		Debug.Log("In App Billing: RequestDataFailed: Error:"+error);	
		if(OnProductReciveFailed != null) OnProductReciveFailed(error);
	}
	public static event Action<string> OnProductReciveFailed;
	void RequestDataSuccessfull(string products)
	{
		Debug.Log("In App Billing: RequestDataSuccessfull: Products:"+products);
		
		// Removes the " (applicationTitle)" suffix from product text, so applicationTitle must
		// match the title that the product names carry.
		products = products.Replace(" (" + InAppBillingBinding.applicationTitle + ")", string.Empty);
		
		InAppBillingBinding.productRecived = true;
		
		List<StoreKitProduct> productsList = new List<StoreKitProduct>();
		// Empty pieces are dropped. For example, "A||||B||||" gives two products.
		string[] prs = products.Split(new string[]{"||||"}, StringSplitOptions.RemoveEmptyEntries);
		for(int i=0;i<prs.Length;i++) productsList.Add(StoreKitProduct.productFromString(prs[i]));
		if(OnProductReciveSuccessful != null) OnProductReciveSuccessful(productsList);
	}
	
	public static event Action<StoreKitTransaction, string> OnPurchaseFailed;
	void PurchaseProductFailed(string productSku)
	{
		Debug.Log("In App Billing: Purchase Failed:"+productSku);	
		
		// Expects the transaction first and the error text second. A payload without the separator
		// gives a single piece, and reading spl[1] then throws.
		string[] spl = productSku.Split(new string[]{"||||"}, StringSplitOptions.RemoveEmptyEntries);
		StoreKitTransaction transaction = StoreKitTransaction.transactionFromString(spl[0]);
		string error = spl[1];
		
		if(OnPurchaseFailed != null) OnPurchaseFailed(transaction, error);
	}
	
	public static event Action<StoreKitTransaction> OnPurchaseSuccessful;
	public void PurchaseProductSuccessfull(string productSku)
	{
		Debug.Log("In App Billing: Purchase Successfull:"+productSku);
		StoreKitTransaction transaction = StoreKitTransaction.transactionFromString(productSku);
		if(OnPurchaseSuccessful != null) OnPurchaseSuccessful(transaction);
	}
}
