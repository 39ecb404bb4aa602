using UnityEngine;

/// <summary>
/// Bridge to the native data-saver plugin on Android, which also reports the device model.
/// </summary>
public class DataSaverBinding
{
	private static AndroidJavaObject dataSaverInstance = null;

	public static void CreateDataSaverInstance()
	{
		if (Application.platform != RuntimePlatform.Android) return;

		if (dataSaverInstance == null)
		{
			using (AndroidJavaClass dataSaverClass = new AndroidJavaClass("com.plugins.datasaver.DataSaverBinding"))
			{
				dataSaverInstance = dataSaverClass.CallStatic<AndroidJavaObject>("instance");
			}
			Debug.Log("DataSaverBinding::CreateDataSaverInstance");
		}
	}

	/// <summary>
	/// The device model on Android; empty elsewhere.
	/// </summary>
	public static string GetDeviceModel()
	{
		if (Application.platform != RuntimePlatform.Android) return string.Empty;

		if (dataSaverInstance == null) CreateDataSaverInstance();
		return dataSaverInstance.Call<string>("GetDeviceModel");
	}
}
