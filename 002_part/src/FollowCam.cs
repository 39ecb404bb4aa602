/*
 * A third-person camera. Each LateUpdate it snaps to the PlayerCameraTarget transform, looks at a
 * point taken from the player, then forces its pitch to cameraRotationX unless it is shaking or
 * the player is falling. During boost, while its warning is off, GetLookPos aims ten units ahead
 * of the player, raised by fpsCamRotationX. Shake adds a random offset to the look point each
 * frame until StopShaking clears it. Start registers this camera as
 * GameManager.Instance.mainCamera, whose look point the cut-scene camera also uses.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour
{
    public float rotationDamping = 3.0f;// assigned in the inspector
    public float positionDamping = 3.0f;// assigned in the inspector

    //increase these values for a further camera
    public float camTiltAngle = 50.0f;//assigned in inspector
    public float playerY = -0.83f;//player's height, assigned in inspector
    public float cameraY = 2.7f;//Player's third height, assigned in inspector

    private float playerHeight;
    public Transform target;
    public PlayerController playerController;
    private float yDelta;
    Vector3 lookPos;
    Vector3 shakeVector;
    Vector3 shakeMagnitude;
    bool shake;
    float cameraRotationX = 28f;
    float fpsCamRotationX = -2.3f;
    Vector3 wantedPos;

    Vector3 playerPos;
    float lastYValue;

    public float FPSCamRotationX {
        get { return fpsCamRotationX; }
        set {
            fpsCamRotationX = value;
        }
    }

    // Use this for initialization
    void Start() {
        shakeVector = Vector3.zero;
        shakeMagnitude = Vector3.zero;

        //Getting Player Reference
        GameObject p = GameObject.FindWithTag("Player");
        if (p != null) {
            playerController = p.GetComponent<PlayerController>();
        }
        // GameManager's controller replaces whatever the tag lookup found.
        playerController = GameManager.Instance.PlayerController;
        GameManager.Instance.mainCamera = this;
        Debug.Log("FollowCam ID : " + gameObject.GetInstanceID());
        Debug.Log("FollowCam::Getting Player height");
        playerHeight = GameManager.Instance.PlayerController.PlayerCenterPos.y;

        // If no object is named PlayerCameraTarget, Find returns null and reading transform
        // throws.
        target = GameObject.Find("PlayerCameraTarget").transform;
    }

    void LateUpdate() {
        if (!target || GameManager.Instance.IsPaused())
            return;

        if (shake) {
            UpdateShake();
        }

        transform.position = target.position;

        if (playerController != null) {
            lookPos = GetLookPos();
            transform.LookAt(lookPos, Vector3.up);

            // Pitch is forced only when there is no shake magnitude, a player exists and the
            // player is not in the "Falling" state. Otherwise LookAt's own pitch stays.
            if (shakeMagnitude.magnitude <= 0f && GameManager.Instance.Player != null && GameManager.Instance.Player.currentState.Name != "Falling") {
                transform.eulerAngles = new Vector3(cameraRotationX, transform.eulerAngles.y, transform.eulerAngles.z);
            }
        }
    }

    /// <summary>
    /// Matches only the target's x, keeping the camera's height and depth, then looks at the player
    /// object.
    /// </summary>
    internal void UpdateCamera() {
        transform.position = new Vector3(target.position.x, transform.position.y, transform.position.z);

        if (GameManager.Instance.PlayerController != null) {
            lookPos = GameManager.Instance.PlayerGO.transform.position;
            transform.LookAt(lookPos);
        }
    }

    public Vector3 GetLookPos() {
        if (PowerUpsManager.Instance.IsBoostActivated && !PowerUpsManager.Instance.boostWarningActivated) {
            playerPos = new Vector3(GameManager.Instance.PlayerController.transform.position.x, GameManager.Instance.PlayerController.transform.position.y, GameManager.Instance.PlayerController.transform.position.z);
            playerPos += (GameManager.Instance.PlayerController.transform.forward * 10) + new Vector3(0, fpsCamRotationX, 0);
        } else {
            // Normal mode uses the player's centre x and z with a fixed height. With playerY -0.83
            // and cameraY 2.7 the look point sits at 1.87 plus any shake.
            playerPos = new Vector3(GameManager.Instance.PlayerController.PlayerCenterPos.x, playerY, GameManager.Instance.PlayerController.PlayerCenterPos.z);
        }
        return playerPos + new Vector3(0, cameraY, 0) + shakeVector;
    }

    /// <summary>
    /// Each axis gets a random value from 0 to its magnitude, so shake only offsets in the positive
    /// direction.
    /// </summary>
    void UpdateShake() {
        shakeVector = new Vector3(
            Random.Range(0, shakeMagnitude.x),
            Random.Range(0, shakeMagnitude.y),
            Random.Range(0, shakeMagnitude.z));
    }

    internal void Shake(Vector3 shakeMagnitude) {
        this.shakeMagnitude = shakeMagnitude;
        shake = true;
    }

    /// <summary>
    /// Uses a fixed 0.1 magnitude on each axis. Cancelling the pending stop first means the latest
    /// duration wins.
    /// </summary>
    void Shake(float duration) {
        shakeMagnitude = new Vector3(0.1f, 0.1f, 0.1f);
        shake = true;
        CancelInvoke("StopShaking");
        Invoke("StopShaking", duration);
    }

    internal void StopShaking() {
        CancelInvoke("StopShaking");
        shakeVector = Vector3.zero;
        shakeMagnitude = Vector3.zero;
        shake = false;
    }

    void Reset() {
        CancelInvoke("StopShaking");
        StopShaking();
    }

    public void GoFirstPerson() {
    }

    public void GoThirdPerson() {
    }
}
