using UnityEngine;

public class SkyboxRotation: MonoBehaviour {
private Transform _transform; // cache this transform here

void Start() {
	_transform = transform;
}

/// <summary>
/// LateUpdate runs after the parent has moved, so the world rotation reset wins each frame.
/// </summary>
void LateUpdate() {
	//keep the skybox at a fixed world rotation
	_transform.rotation = Quaternion.identity;
}

//setter for changing the local y position of the skybox
public void SetPosition(float yPos){
_transform.localPosition = new Vector3(_transform.localPosition.x, yPos, _transform.localPosition.z);
}

}
