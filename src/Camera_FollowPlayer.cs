using UnityEngine;

/// <summary>
/// Chase camera that trails the runner, or holds a fixed boss-fight view while the level index is 6
/// and the boss is undefeated.
/// </summary>
public class Camera_FollowPlayer : MonoBehaviour {

    public static Camera_FollowPlayer instance;

	public Transform target;
	
	private Transform _transform;

    public Transform bossPosition;

    private float _velocity;
    private float _pitchVelocity;
    public float yVelocity;

	public float distance = 16.0f;
	public float height = 1.0f;
	
	public float smooth = 0.15f;
	
	void Awake () {
        instance = this;

		_transform = transform;
	}

	void LateUpdate () {
        // Not level 7
        if (TrackPool.instance.RealLevel != 6)
        {

            // Angle camera to match player with smooth delay
            float theta = Mathf.SmoothDampAngle(_transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);

            // Move camera to position
            var wantedPosition = target.position;
            // Offset rotates with the smoothed yaw, so distance 16 and height 1 place the camera
            // 16 units behind and 1 above the target.
            wantedPosition += Quaternion.Euler(0, theta, 0) * new Vector3(0, height, -distance);
            _transform.position = wantedPosition;

            // Only level index 0 smooths the look rotation; each angle keeps its own velocity.
            if (TrackPool.instance.RealLevel == 0)
            {

               // Setup look rotation
               Vector3 relativePos = Quaternion.LookRotation(new Vector3(target.position.x, _transform.position.y, target.position.z) - _transform.position).eulerAngles;

               // Gradually move camera towards it
               Vector3 currentAngle = _transform.rotation.eulerAngles;
               _transform.rotation = Quaternion.Euler(
                   Mathf.SmoothDampAngle(currentAngle.x, relativePos.x, ref _pitchVelocity, 0.1f, 100),
                   Mathf.SmoothDampAngle(currentAngle.y, relativePos.y, ref _velocity, 0.01f, 1000),
                   currentAngle.z);
            }
            else
            {

               // Always look at target
               _transform.LookAt(target);
            }
        }
        // Level 7, boss fight
        else if (!NimusBattleManager.instance.nimusDefeated)
        {
            // Camera snaps to the boss marker each frame and looks at the runner's parent, not the
            // runner itself.
            _transform.position = bossPosition.position;
            _transform.LookAt(target.parent);
        }
        // Level 7, boss defeated
        else
        {

            // Angle camera to match player with smooth delay
            float theta = Mathf.SmoothDampAngle(_transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);

            // Move camera to position
            var wantedPosition = target.position;
            // Same follow maths as the normal levels, but always with a hard LookAt.
            wantedPosition += Quaternion.Euler(0, theta, 0) * new Vector3(0, height, -distance);
            _transform.position = wantedPosition;

            _transform.LookAt(target);
        }
	}
}
