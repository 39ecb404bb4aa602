// Part of the service stand-ins (no native SDK runs here): the native side's own timing. A native SDK
// answers the game later, from its own thread; here each answer runs after a delay on the engine's
// simulated clock, from a hidden object made when first needed.
using System;
using System.Collections;
using UnityEngine;

public class ServiceClock : MonoBehaviour
{
	static ServiceClock clock;

	/// <summary>Runs answer after the given simulated seconds (0: on the next frame).</summary>
	public static void After(float seconds, Action answer)
	{
		if (clock == null) clock = new GameObject("ServiceClock").AddComponent<ServiceClock>();
		clock.StartCoroutine(Run(seconds, answer));
	}

	static IEnumerator Run(float seconds, Action answer)
	{
		if (seconds > 0f) yield return new WaitForSeconds(seconds);
		else yield return null;
		answer();
	}
}
