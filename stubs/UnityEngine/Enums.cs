// Part of the Unity engine stand-in: shared enums. SendMessageOptions, Space and CollisionFlags are defined here
// for the core files (messaging, Transform, CharacterController); RuntimePlatform and NetworkReachability serve Application.
namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
