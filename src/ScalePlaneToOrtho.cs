/*
 * Sets an orthographic camera's size to Screen.width/200 and scales this object to that camera's
 * view, once in Start. Android and PlacePlane each pick a separate formula, and the derived Factor
 * is kept in a public field.
 */
using UnityEngine;

public class ScalePlaneToOrtho : MonoBehaviour 
{
	public Camera OrthoCam;
	public bool PlacePlane;
	public float Factor;
	
	// Use this for initialization
	void Start () 
	{
		
		OrthoCam.orthographicSize = Screen.width/200f;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(PlacePlane == false)
			{
				float cameraScreenSize = (OrthoCam.orthographicSize * 2.0f);
				float cameraScreenWidth = cameraScreenSize * Screen.width / Screen.height;
				float SwipeSpeedFactor = (float)Screen.height / Screen.width;
				// At 1920x1080 the numerator 100 gives a Factor of about 52.1 and a scale of about
				// (177.8, -0.019, 177.8).
				Factor = (100/(cameraScreenWidth / 10 * SwipeSpeedFactor));
				transform.localScale = new Vector3 (cameraScreenWidth / 10 * Factor,-1/Factor,cameraScreenWidth / 10 * Factor);
			}
			else
			{
				float TouchSwipeSpeedFactor = (float)Screen.height / Screen.width;
				float cameraScreenSize = (OrthoCam.orthographicSize * 2.0f);
				float cameraScreenWidth = cameraScreenSize * Screen.width / Screen.height;
				Factor = 1/(cameraScreenWidth / 10 * TouchSwipeSpeedFactor);
				transform.localScale = new Vector3 (cameraScreenWidth / 20 * Factor,1,1/Factor/2);
			}
		}
		else
		{
			if(PlacePlane == false)
			{
				// At 1920x1080 the size is 9.6, the view width is 19.2 times 1920/1080, about
				// 34.13, and SwipeSpeedFactor is 0.5625, so Factor = 1/1.92, about 0.52, and the
				// scale is about (1.78, -1, 1.92).
				float cameraScreenSize = (OrthoCam.orthographicSize * 2.0f);
				float cameraScreenWidth = cameraScreenSize * Screen.width / Screen.height;
				float SwipeSpeedFactor = (float)Screen.height / Screen.width;
				Factor = (1/(cameraScreenWidth / 10 * SwipeSpeedFactor));
				transform.localScale = new Vector3 (cameraScreenWidth / 10 * Factor,-1,1/Factor);
			}
			else
			{
				// This formula matches the Android one: at 1920x1080, Factor is about 0.52 and the
				// scale is about (0.89, 1, 0.96).
				float TouchSwipeSpeedFactor = (float)Screen.height / Screen.width;
				float cameraScreenSize = (OrthoCam.orthographicSize * 2.0f);
				float cameraScreenWidth = cameraScreenSize * Screen.width / Screen.height;
				Factor = 1/(cameraScreenWidth / 10 * TouchSwipeSpeedFactor);
				transform.localScale = new Vector3 (cameraScreenWidth / 20 * Factor,1,1/Factor/2);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
