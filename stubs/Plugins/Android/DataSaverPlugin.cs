// Stand-in for the Java side of the Android data-saver plugin (com.plugins.datasaver.DataSaverBinding),
// reached through AndroidJavaClass; there is no Android device here. It answers the model of this
// stand-in device: a generic phone (neither of the low-end Kindle models the game looks for), unless the
// host names another Model.
namespace com.plugins.datasaver
{
	public class DataSaverBinding
	{
		static DataSaverBinding single;
		public static string Model = "Generic Android Phone";

		public static DataSaverBinding instance()
		{
			if (single == null) single = new DataSaverBinding();
			return single;
		}

		public string GetDeviceModel()
		{
			return Model;
		}
	}
}
