/*
 * Each LateUpdate keeps the water under the camera in x and z, at height -yPos.
 */
using UnityEngine;

public class Water : MonoBehaviour 
{	
	private Transform _transform;
	private Transform mainCam;
	
	public float yPos = 14;
	
	private void Awake()
	{
		_transform = transform;
		mainCam = Camera.main.transform;
	}
	
	private void LateUpdate()
	{
		_transform.position = new Vector3(mainCam.position.x, -yPos, mainCam.position.z);
	}
}
