/*
 * Lets the player throw a can with the mouse. Pressing inside a screen rectangle spawns a
 * kinematic can under the cursor, and dragging moves it. Releasing the button, or dragging out of
 * the rectangle, launches it. Update calls DoInputMouse each frame, and isDragging, pointA, can
 * and rb carry one throw across frames, so only one can is held at a time.
 */
using UnityEngine;

public class ThrowCanMouse : MonoBehaviour {
	// Public parameters
	public float touchWidthFactor = 4;
	public float touchHeightFactor = 5;
	public Texture2D touchAreaTexture;
	public int touchStartY;
	public float Force = 5.0f;
	public GameObject CanGO;
	public float Z;
	public float OffestY;
	public float OffsetX;

	private GameObject can;
	private Rigidbody rb;
	private bool isDragging = false;
	private Vector2 pointA;
	private Rect touchSensitiveArea;
	private Rect touchTextureArea;

	// Use this for initialization
	void Start () {
		// With a 1000-pixel-wide screen and a width factor of 4, the area spans x 250 to 750. A
		// height factor of 5 makes it one fifth of the screen high, starting touchStartY pixels
		// from the bottom.
		touchSensitiveArea = new Rect(Screen.width / touchWidthFactor, touchStartY, Screen.width / touchWidthFactor * (touchWidthFactor - 2), Screen.height / touchHeightFactor);
		// GUI coordinates count y from the top, so y is flipped here to draw the texture over the
		// same band the input checks.
		touchTextureArea = new Rect(Screen.width / touchWidthFactor, Screen.height / touchHeightFactor * (touchHeightFactor - 1) - touchStartY, Screen.width / touchWidthFactor * (touchWidthFactor - 2), Screen.height / touchHeightFactor);
	}

	void OnGUI() {
		// Draw a texture to indicate the touch area
		GUI.DrawTexture(touchTextureArea, touchAreaTexture);
	}

	// Update is called once per frame
	void Update () {
		DoInputMouse();
	}

	void DoInputMouse() {
		Vector3 pos;
		float mx = 0;
		float my = 0;
		bool isCan = false;
		if (Input.GetMouseButtonDown(0) && !isDragging) {
			mx = Input.mousePosition.x;
			my = Input.mousePosition.y;
			if (touchSensitiveArea.Contains(new Vector2(mx, my))) { // Start dragging
				pointA = new Vector2(mx, my);
				pos = Camera.main.ScreenToWorldPoint(new Vector3(pointA.x, pointA.y, Camera.main.nearClipPlane));
				// Instantiate a can
				Vector3 spawnPosition = new Vector3(pos.x + OffsetX, pos.y - OffestY, Z);
				can = (GameObject)Instantiate(CanGO, spawnPosition, Quaternion.identity);
				rb = can.GetComponent<Rigidbody>();
				// Kinematic, so physics leaves the can alone while it follows the cursor.
				rb.isKinematic = true;
				isDragging = true;
				isCan = true;
			}else { // Not start dragging
				isDragging = false;
				isCan = false;
			}
		}

		if (isDragging){
			mx = Input.mousePosition.x;
			my = Input.mousePosition.y;
			pos = Camera.main.ScreenToWorldPoint(new Vector3(mx, my, Camera.main.nearClipPlane));
			// Move the can, offset in world units as at its spawn
			can.transform.position = new Vector3(pos.x + OffsetX, pos.y - OffestY, Z);
			if (touchSensitiveArea.Contains(new Vector2(mx, my))){ // Still inside the touch area
				isCan = true;
			}else {
				isCan = false;
			}
		}
		// Dragging out of the area sets isCan false, which launches the can just as a button
		// release does.
		if ((Input.GetMouseButtonUp(0) && isDragging) || (isDragging && !isCan)) {
			mx = Input.mousePosition.x;
			my = Input.mousePosition.y;
			Vector2 pointB = new Vector2(mx, my);
			Vector2 direction = pointB - pointA; 
			rb.isKinematic = false;
			rb.useGravity = true;
			rb.AddTorque(Random.Range(-1000, 1000), Random.Range(-1000, 1000), Random.Range(-1000, 1000));
			Vector3 forceToAdd = new Vector3(0.0f, 0.0f, 100 * Force); 
			can.GetComponent<Rigidbody>().AddForce(forceToAdd);
			// The drag vector is in screen pixels. A drag of (0, 200) with Force 5 adds (0, 1000,
			// 0) on top of the forward z push.
			can.GetComponent<Rigidbody>().AddForce(direction * Force);
			isDragging = false;
			can = null;
		}
	}
}
