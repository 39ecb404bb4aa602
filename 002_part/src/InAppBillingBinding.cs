/*
 * Static bridge to a Java in-app billing plugin through AndroidJavaObject. It lazily fetches the
 * Java singleton, starts a session with the public key, requests product data for the SKU list and
 * buys a product. Each entry point returns early in the OSX editor and first runs any earlier step
 * that has not been done yet. The initialized flag is only set by InAppBillingManager's success
 * callback, so a call made before that callback may start the session but skip its own request.
 */
using UnityEngine;

public class InAppBillingBinding : MonoBehaviour 
{
	/// <summary>
	/// Passed to the plugin's StartSession.
	/// </summary>
	public static string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	/// <summary>
	/// Also copied to PluginsManager.StoreKitKeys and sent to the plugin joined with commas, such
	/// as "a,b".
	/// </summary>
	public static string[] Skus = new string[]{
		"com.melroren.babycornrun3dfarm.boom1",
		"com.melroren.babycornrun3dfarm.boom2",
		"com.melroren.babycornrun3dfarm.boom3",
		"com.melroren.babycornrun3dfarm.boom4",
	};
	
	//Don't change this after first build!!!
	public static string applicationTitle = "Baby Corn Run 3D";
	
	public static bool initialized = false;
	public static bool productRecived = false;
	private static AndroidJavaObject inAppBillingInstance = null;
	public static void CreateInAppBillingInstance() 
	{
		if(Application.platform == RuntimePlatform.OSXEditor) return;
		
		if (inAppBillingInstance == null) 
		{
	        // The using block disposes only the class reference; the returned instance is kept in
	        // the static field.
	        using(AndroidJavaClass inAppBillingClass = new AndroidJavaClass("com.plugins.inappbilling.InAppBillingBinding"))
			{
	            inAppBillingInstance = inAppBillingClass.CallStatic<AndroidJavaObject>("instance");
	        }
			Debug.Log("InAppBillingBinding::CreateInAppBillingInstance");
		}
	}
		
	public static void StartSession() 
	{
		// Placed before the early returns, so StoreKitKeys is set on every call.
		PluginsManager.StoreKitKeys = Skus;
		
		if(initialized == true) return;
		if(Application.platform == RuntimePlatform.OSXEditor) return;
		
		if (inAppBillingInstance == null) CreateInAppBillingInstance();
		inAppBillingInstance.Call("StartSession", publicKey);
		
		Debug.Log("InAppBillingBinding::StartSession");
	}
	
	public static void RequestProductData() 
	{
		if(Application.platform == RuntimePlatform.OSXEditor) return;
		
		if (inAppBillingInstance == null) CreateInAppBillingInstance();
		if(initialized == false) StartSession();
		if(initialized == true) inAppBillingInstance.Call("RequestProductData", string.Join(",", Skus));
		Debug.Log("InAppBillingBinding::RequestProductData");
	}
	
	public static void BuyProduct(string productSku) 
	{
		if(Application.platform == RuntimePlatform.OSXEditor) return;
		
		if (inAppBillingInstance == null) CreateInAppBillingInstance();
		if(initialized == false) StartSession();
		// Product data is requested before buying only until InAppBillingManager sets
		// productRecived.
		if(productRecived == false) RequestProductData();
		if(initialized == true) inAppBillingInstance.Call("BuyProduct", productSku);
		Debug.Log("InAppBillingBinding::BuyProduct::"+productSku);
	}
}
