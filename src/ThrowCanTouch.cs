using UnityEngine;

public class ThrowCanTouch : MonoBehaviour
{
	public Texture2D touchAreaTexture;

	public float touchWidthFactor = 4;
	public float touchHeightFactor = 5;
	public int touchStartY;

	Rect touchSensitiveArea;
	Rect touchTextureArea;

	public GameObject CanGO;
	public float Force=5f;
	public float Z;

	GameObject can;
	Rigidbody rb;
	bool isDragging;
	bool isInsideThrowingArea;

	Vector3 direction;
	Vector2 pointA;

	public float OffsetY;

	// Use this for initialization
	void Start ()
	{
		// The sensitive rect skips one column of width Screen.width/touchWidthFactor on each side,
		// so with factor 4 it spans the middle half of the screen.
		touchSensitiveArea = new Rect ((Screen.width)/touchWidthFactor, touchStartY, Screen.width / touchWidthFactor * (touchWidthFactor-2), (Screen.height/touchHeightFactor));
		// GUI rects have their origin at the top left, unlike touch positions, so the drawn
		// texture's y is flipped to sit over the sensitive area.
		touchTextureArea = new Rect (Screen.width / touchWidthFactor, Screen.height / touchHeightFactor * (touchHeightFactor - 1) - (touchStartY), Screen.width / touchWidthFactor * (touchWidthFactor - 2), (Screen.height/touchHeightFactor));
		// Only touch 0 is ever read, so extra fingers are turned off.
		Input.multiTouchEnabled = false;
	}

	void OnGUI ()
	{
		GUI.DrawTexture (touchTextureArea, touchAreaTexture);
	}

	// Update is called once per frame
	void Update ()
	{
		DoInputTouch ();
	}


	// Toutes les méthodes de récupération et d'interprétation des inputs.
	void DoInputTouch ()
	{
		Vector3 pos;

		float x0 = 0;
		float y0 = 0;
		float x1 = 0;
		float y1 = 0;

		// Si il y a des doigts en contact...
		if (Input.touchCount > 0) {

			// Get information on the first finger's contact with the Multi-Touch screen.
			Touch touch = Input.GetTouch (0);

			// On regarde si le doigt vient juste d'entrer en contact avec l'écran.
			if (touch.phase == TouchPhase.Began) {

				// On enregistre la position d'origine du doigt.
				x0 = touch.position.x;
				y0 = touch.position.y; 

				// Si l'origine de ce doigt se trouve dans une zone bien précise de l'écran...
				if (touchSensitiveArea.Contains (new Vector2 (x0, y0))) {
				
					// pointA stays the drag origin; the throw direction is measured from here, not
					// from the last moved position.
					pointA = new Vector3 (x0, y0);
					pos = Camera.main.ScreenToWorldPoint (new Vector3 (pointA.x, pointA.y, Camera.main.nearClipPlane));
					Vector3 posinGame = new Vector3 (pos.x, pos.y, Z);
					can = Instantiate(CanGO, posinGame, Quaternion.identity) as GameObject;
					can.GetComponent<Rigidbody> ().detectCollisions = true;
					rb = can.GetComponent<Rigidbody> ();
					// Kinematic while dragging so physics does not pull the can away from the
					// finger.
					rb.isKinematic = true;
					isDragging = true;
					isInsideThrowingArea = true;
				}
				else
				{
					isDragging = false;
					isInsideThrowingArea = false;
				}
			} else if (touch.phase == TouchPhase.Moved && isDragging) {

				// On enregistre aussi la nouvelle position du doigt lorsque celui ci bouge sur l'écran !
				x1 = touch.position.x;
				y1 = touch.position.y;
				pos = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, Camera.main.nearClipPlane));
				can.transform.position = new Vector3 (pos.x, pos.y, Z);

				if (touchSensitiveArea.Contains (new Vector2(x1, y1))) {

					isInsideThrowingArea = true;

				} else {

					isInsideThrowingArea = false;
				
				}

			}

			// A throw also fires as soon as the finger leaves the zone while dragging, before
			// release; isDragging is cleared so it fires only once.
			if (((touch.phase == TouchPhase.Ended && isDragging)) || (isDragging && !isInsideThrowingArea)) {
			
				x1 = touch.position.x;
				y1 = touch.position.y;

				Vector2 pointB = new Vector2 (x1, y1);
				rb.isKinematic = false;
				rb.useGravity = true;
					// Screen-pixel delta, so throw strength grows with drag length and screen
					// resolution.
					direction = pointB - pointA;
				can.GetComponent<Rigidbody> ().AddForce (direction*Force);
				// Random spin on every axis, from -1000 up to 999 because the integer overload
				// excludes the maximum.
				rb.AddTorque(Random.Range(-1000,1000) , Random.Range(-1000,1000), Random.Range(-1000,1000));
				// Constant push along world z so the can always travels into the scene, whatever
				// the drag length.
				Vector3 forwardForce = new Vector3 (0, 0, 50 * Force);
				can.GetComponent<Rigidbody> ().AddForce (forwardForce);


					// The drag force is applied a second time, so the effective drag impulse is
					// twice direction*Force.
					can.GetComponent<Rigidbody> ().AddForce (direction*Force);
				
				isDragging = false;
				
			}

		}
	}
}
