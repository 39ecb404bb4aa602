using UnityEngine;

/// <summary>
/// The enemies that chase the player: they run a fixed distance behind the player, come closer
/// for a while after the player trips, and fall back when reset.
/// </summary>
public class EnemiesHandlerScript : MonoBehaviour
{
	public static EnemiesHandlerScript Instance;

	public float followDistance = 6f;
	public float tripDistance = 2.5f;
	/// <summary>
	/// How long the enemies stay close after a trip.
	/// </summary>
	public float tripCatchUpTime = 5f;
	public float catchUpSpeed = 2f;

	public bool tripTriggered;

	private float distance;
	private float tripTime;

	void Awake()
	{
		Instance = this;
		distance = followDistance;
	}

	void LateUpdate()
	{
		if (GameManager.Instance == null || GameManager.Instance.PlayerGO == null || GameManager.Instance.IsPaused())
			return;

		if (tripTriggered && (tripTime += Time.deltaTime) > tripCatchUpTime)
		{
			tripTriggered = false;
		}
		if (!tripTriggered)
		{
			tripTime = 0f;
		}
		distance = Mathf.Lerp(distance, tripTriggered ? tripDistance : followDistance, catchUpSpeed * Time.deltaTime);
		Follow();
	}

	private void Follow()
	{
		Transform player = GameManager.Instance.PlayerGO.transform;
		transform.position = player.position - player.forward * distance;
		transform.forward = player.forward;
	}

	/// <summary>
	/// The enemies drop back to their normal distance and run again.
	/// </summary>
	public void Reset()
	{
		tripTriggered = false;
		PlayEnemyAnimation();
	}

	public void PositionForStartingRun()
	{
		Reset();
		distance = followDistance;
		Follow();
	}

	public void StopEnemyAnimation()
	{
		if (animation != null)
		{
			animation.Stop();
		}
	}

	private void PlayEnemyAnimation()
	{
		if (animation != null)
		{
			animation.Play();
		}
	}
}
