using UnityEngine;

public class AutoDestroyFromScreen : MonoBehaviour {
	public bool destroyInmediate = true;
	public float destroyDelay = 0.5F;
	public bool Enabled = true;
	private bool isInside = false;

	Rect screenRect;

	// Use this for initialization
	void Start () {
		screenRect = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
		if (Enabled){
			// Destroy bullets if out of view
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			// Destroys only after the object has been on screen once, so objects spawned outside
			// the view survive until they enter it.
			if (isInside){
				if (!screenRect.Contains(screenPosition)){
					if (destroyInmediate)
						Destroy(this.gameObject);
					else
						Destroy(this.gameObject, destroyDelay);
				}
			}else if (screenRect.Contains(screenPosition)){
				isInside = true;
			}
		}
	}
}
