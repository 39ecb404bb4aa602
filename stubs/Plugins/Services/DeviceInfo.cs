// Stand-in for the device-information and device-check plugin (no real device here). It answers from
// this stand-in device: a generic Android phone, not jailbroken or rooted, running app version 1.0
// under a placeholder package name.
public static class DeviceInfo
{
	public static string Manufacturer() { return "Generic"; }
	public static bool IsJailbroken() { return false; }
	public static string AppVersion() { return "1.0"; }
	public static string PackageName() { return "com.example.runner"; }
}
