using UnityEngine;

/// <summary>
/// A skybox object that stays centred on the camera, so the sky never gets nearer.
/// </summary>
public class MySkybox : MonoBehaviour
{
	public static MySkybox Instance;

	public Camera mainCam;

	void Awake()
	{
		Instance = this;
	}

	void LateUpdate()
	{
		if (mainCam != null)
			transform.position = mainCam.transform.position;
	}
}
