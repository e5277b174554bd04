/*
 * Moves a visible wheel mesh to follow its wheel collider's suspension, steering and spin.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
	public WheelCollider wCollider;
	private float wheelRotation;

	void Awake () {
		wheelRotation = 0;
	}

	void Update () {
		RaycastHit hit;
		Vector3 newPos;

		// A ground hit within radius plus suspension travel puts the wheel center one radius above
		// it; otherwise it hangs at full extension.
		if(Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out hit, wCollider.radius+wCollider.suspensionDistance))
			newPos = hit.point + wCollider.transform.up * wCollider.radius;
		else
			newPos = wCollider.transform.position - wCollider.transform.up * wCollider.suspensionDistance;

		transform.position = newPos;

		transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation,wCollider.steerAngle,0);

		// rpm times 6 gives degrees per second, e.g. 100 rpm turns 600 degrees.
		wheelRotation += wCollider.rpm * 6 * Time.deltaTime;
	}
}
