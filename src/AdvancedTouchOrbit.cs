using UnityEngine;

/// <summary>
/// While enabled, dragging (mouse button held, or one finger moving) orbits this camera around
/// target, keeping its distance and looking at the target.
/// </summary>
public class AdvancedTouchOrbit : MonoBehaviour {

	public Transform target;
	public float DegreesPerPixel = 0.2f;

	private Vector3 lastMouse;

	void Update () {
		if (Input.touchCount == 1) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				Orbit(Input.GetTouch(0).deltaPosition);
			}
		} else if (Input.GetMouseButtonDown(0)) {
			lastMouse = Input.mousePosition;
		} else if (Input.GetMouseButton(0)) {
			Orbit(Input.mousePosition - lastMouse);
			lastMouse = Input.mousePosition;
		}
	}

	void Orbit (Vector2 drag) {
		float distance = Vector3.Distance(transform.position, target.position);
		Vector3 angles = transform.eulerAngles;
		Quaternion rotation = Quaternion.Euler(angles.x - drag.y * DegreesPerPixel, angles.y + drag.x * DegreesPerPixel, 0);
		transform.rotation = rotation;
		transform.position = target.position - rotation * Vector3.forward * distance;
	}
}
