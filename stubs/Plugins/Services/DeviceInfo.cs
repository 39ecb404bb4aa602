// Stand-in for the device-information and device-check plugin (no real device here). It answers from
// this stand-in device: a generic Android phone, not jailbroken or rooted, running app version 1.0
// under a placeholder package name. The host may set ManufacturerName to stand for another maker's
// device ("Amazon" for a Kindle).
public static class DeviceInfo
{
	public static string ManufacturerName = "Generic";

	public static string Manufacturer() { return ManufacturerName; }
	public static bool IsJailbroken() { return false; }
	public static string AppVersion() { return "1.0"; }
	public static string PackageName() { return "com.example.runner"; }
}
