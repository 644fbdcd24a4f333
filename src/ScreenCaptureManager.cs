/*
 * Moves the UI from the camera stage to the face-editing stage. Start shows CameraButtons, hides
 * the face and its controls, and switches stages at once when useCapturePhoto is false. Otherwise
 * CapturePixels runs SaveProcess, which hides ObjectsToHide, calls GetPixel.DoGrap a second later,
 * then after another second restores them and switches stages. CaptureScreen runs the same
 * coroutine but only hides the objects for about two seconds.
 */
using UnityEngine;
using System.Collections;

public class ScreenCaptureManager : MonoBehaviour
{

	public GameObject[] ObjectsToHide;

	public ScreenshotManager ScreenCapture;
	public ApplyTexture GetPixel;

	/// <summary>
	/// SaveProcess reads this after its first one-second wait, so a call to the other entry point
	/// within that second changes which branch runs.
	/// </summary>
	public bool SaveToGallerie;

	public GameObject FaceObject;
	public GameObject CameraFeedBackPlane;

	public GameObject CameraButtons;
	public GameObject FaceGenButtons;
	public GameObject FaceGenSliderHolder;
	public FaceGenMorphControl FaceGen;
	public Camera RenderToTex;
	public RenderTexture RenderedTexture;
	public Texture2D Textu;

	public NGUI_PhotoBooth WebCamManager;
	public bool useCapturePhoto;

	// Use this for initialization
	void Start()
	{
		WebCamManager = GetComponent<NGUI_PhotoBooth>();
		CameraButtons.SetActive(true);
		FaceGenSliderHolder.SetActive(false);
		FaceGenButtons.SetActive(false);
		FaceObject.SetActive(false);
		if(useCapturePhoto == false)
		{
			CapturePixels();
		}

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void CapturePixels()
	{
		if(useCapturePhoto == true)
		{
			SaveToGallerie = false;
			StartCoroutine(SaveProcess());
		}
		else
		{
			// In this path ObjectsToHide are activated rather than hidden, and DoGrap is not
			// called.
			foreach(GameObject ObjToHide in ObjectsToHide)
			{
				ObjToHide.SetActive(true);
			}
			WebCamManager.hasCaptured = true;
			FaceObject.SetActive(true);

			CameraButtons.SetActive(false);
			FaceGenSliderHolder.SetActive(true);
			FaceGenButtons.SetActive(true);
		}
	}

	public void CaptureScreen()
	{
		SaveToGallerie = true;
		StartCoroutine(SaveProcess());
	}

	public IEnumerator SaveProcess()
	{
		foreach(GameObject ObjToHide in ObjectsToHide)
		{
			ObjToHide.SetActive(false);
		}
		yield return new WaitForSeconds(1);
		if(SaveToGallerie == true)
		{
			yield return new WaitForSeconds(1);
			foreach(GameObject ObjToHide in ObjectsToHide)
			{
				ObjToHide.SetActive(true);
			}
		}
		else
		{
			GetPixel.DoGrap();
			yield return new WaitForSeconds(1);

			foreach(GameObject ObjToHide in ObjectsToHide)
			{
				ObjToHide.SetActive(true);
			}
			WebCamManager.hasCaptured = true;
			FaceObject.SetActive(true);

			CameraButtons.SetActive(false);
			FaceGenSliderHolder.SetActive(true);
			FaceGenButtons.SetActive(true);
		}

	}

}
