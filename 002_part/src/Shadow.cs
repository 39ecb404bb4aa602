using UnityEngine;

/// <summary>
/// The blob shadow under the player. It follows the player along the track and stays on the
/// ground the player last stood on while the player is in the air.
/// </summary>
public class Shadow : MonoBehaviour
{
	public static Shadow Instance;

	public float heightAboveGround = 0.02f;
	private float groundHeight;

	void Awake()
	{
		Instance = this;
	}

	void LateUpdate()
	{
		if (GameManager.Instance == null || GameManager.Instance.PlayerGO == null)
			return;

		Transform player = GameManager.Instance.PlayerGO.transform;
		CharacterController body = player.GetComponent<CharacterController>();
		// The feet are at the bottom of the controller.
		if (body.isGrounded)
		{
			groundHeight = player.position.y + body.center.y - body.height * 0.5f + heightAboveGround;
		}
		transform.position = new Vector3(player.position.x, groundHeight, player.position.z);
		transform.forward = player.forward;
	}
}
