/*
 * The main camera's follow script: it stays behind and above its target and turns with it. GamePlayScript
 * and SwitchCarScript steer it by messages: EnableSmoothFollow/EnableSF resume following,
 * DisableSmoothFollow/DisableSF stop it (for the inside view), and the CameraSwitch messages hand it the
 * vehicle the player drives now.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	void LateUpdate () {
		if (!target)
			return;

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = Mathf.LerpAngle (transform.eulerAngles.y, wantedRotationAngle, rotationDamping * Time.deltaTime);
		float currentHeight = Mathf.Lerp (transform.position.y, wantedHeight, heightDamping * Time.deltaTime);

		Vector3 position = target.position - Quaternion.Euler (0, currentRotationAngle, 0) * Vector3.forward * distance;
		position.y = currentHeight;
		transform.position = position;
		transform.LookAt (target);
	}

	void EnableSmoothFollow () {
		enabled = true;
	}

	void DisableSmoothFollow () {
		enabled = false;
	}

	void EnableSF () {
		enabled = true;
	}

	void DisableSF () {
		enabled = false;
	}

	void CameraSwitch1 () {
		Follow ("boat1");
	}

	void CameraSwitch () {
		Follow ("boat2");
	}

	void CameraSwitchBoat3 () {
		Follow ("boat3");
	}

	void CameraSwitchBoat4 () {
		Follow ("boat4");
	}

	void Follow (string vehicle) {
		GameObject obj = GameObject.Find (vehicle);
		if (obj)
			target = obj.transform;
	}
}
