/*
 * Lets the user drag objects tagged FxTemporaire that are hit by a ray from the main camera. On
 * iPhone the object moves by the finger's per-frame delta, scaled by speed and frame time. On
 * other platforms the object is placed under the mouse cursor at its own depth. objectGo and
 * onDrag carry the grab across frames, and release or loss of touches clears both. Handlers can be
 * shown or hidden as a group.
 */
using UnityEngine;

public class PatricleFXDragHandler : MonoBehaviour {

	RaycastHit hit;
	public GameObject objectGo;
	Vector3 posMouse;
	bool onDrag = false;
	/// <summary>
	/// With a 40-pixel delta and a deltaTime of 0.016, the object moves 40 × 0.025 × 0.016 = 0.016
	/// units.
	/// </summary>
	public float speed =0.025f;
	public TouchPhase touchPhase;
	public GameObject[] Handlers;

	// Use this for initialization
	void Start () {
	
	}

	public void EnableHandlers ()
	{

		foreach (GameObject go in Handlers)
			go.SetActive (true);

	}

	public void DisableHandlers ()
	{

		foreach (GameObject go in Handlers)
			go.SetActive (false);

	}



	void Update () {

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch (0).phase == TouchPhase.Moved)
				{
					Vector2 touchDeltaPosition = Input.GetTouch (0).deltaPosition;

					Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
					RaycastHit hit;
					if (Physics.Raycast (ray, out hit))
					{
						// A new hit on a tagged object replaces the current one, so the drag can
						// switch objects mid-gesture.
						if (hit.collider.CompareTag ("FxTemporaire"))
						{
							objectGo = hit.collider.gameObject;
							onDrag = true;
						}
					}

					if (onDrag)
					{
						posMouse = Camera.main.ViewportToScreenPoint (new Vector3 (touchDeltaPosition.x, touchDeltaPosition.y, Camera.main.nearClipPlane + 3.0f));
						if (objectGo != null)
						{
							objectGo.transform.Translate (touchDeltaPosition.x * speed * Time.deltaTime, touchDeltaPosition.y * speed * Time.deltaTime, 0);
						} else
						{
							onDrag = false;
						}
					}
				}
			}

			if (touchPhase == TouchPhase.Ended)
			{
				onDrag = false;

				if (objectGo != null)
				{
					objectGo = null;
				}
			}

			// With no touches left, the drag ends even if no Ended phase was seen.
			if (Input.touchCount < 1)
			{
				onDrag = false;

				if (objectGo != null)
				{
					objectGo = null;
				}
			}
		} else
		{

			if (Input.GetMouseButtonDown (0)) 
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.CompareTag ("FxTemporaire")) {
						objectGo = hit.collider.gameObject;
						onDrag = true;
					}
				}
			}
		
		// Runs each frame while the button is held, and stops the drag if the grabbed object is
		// gone.
		if (onDrag) 
			{
				// convert the mouse position to the world space
				posMouse = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y , Camera.main.nearClipPlane + 3.0f));
				// Only move the object if not null
				if (objectGo != null) {
					// Keeping the object's own z means only x and y follow the cursor.
					Vector3 newPos = new Vector3 (posMouse.x, posMouse.y , objectGo.transform.position.z);
					objectGo.transform.position = newPos;
				} else {
					onDrag = false;
				}
			}

				// if mouse button is released
			if (Input.GetMouseButtonUp (0)) {
				// stop the drag
				onDrag = false;
				// set objectGo to null
				if (objectGo != null) {
					objectGo = null;
				}
			}
		}

	}
	
}
