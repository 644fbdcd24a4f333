using UnityEngine;
using System.Collections;
using System.IO;
public class RenderCamera : MonoBehaviour 
{
	public Texture2D RenderedTexture;
	public Camera camToRender;
	public GameObject TargetObject;
	public Material[] TargetObjectMats;
	public GameObject[] ToHide;
	public GameObject FacePlace;
	public Texture2D screenShot;
	public Camera cam;
	public bool Develop;
	
	private int resWidth;
	private int resHeight;
	/// <summary>
	/// Used as the file name. Start resets it to 1.
	/// </summary>
	public static int name;
	
	
	void Start()
	{
		name = 1;
	}
	
	
	/// <summary>
	/// Width and height do not affect the path, e.g. dataPath/screenshots/1.png. WriteAllBytes
	/// replaces an existing file; takePics creates the folder first.
	/// </summary>
	public static string ScreenShotName(int width, int height) 
	{
		return Application.dataPath + "/screenshots/" + name + ".png";
	}
	
	public void RenderCamToTex()
	{
		// Outside Develop, FacePlace and ToHide are hidden around the capture and ToHide is shown
		// again afterwards.
		if(Develop == false)
		{
			FacePlace.SetActive(false);
			foreach(GameObject ToHideObj in ToHide)
			{
				ToHideObj.SetActive(false);
			}
			TargetObjectMats = TargetObject.transform.GetComponent<Renderer>().materials;
			takePics();
			TargetObject.SetActive(true);
			foreach(GameObject ToHideObj in ToHide)
			{
				ToHideObj.SetActive(true);
			}
			FacePlace.SetActive(false);
		}
		else
		{
			takePics();
		}
	}

	public void takePics ()
	{  
		resWidth = cam.pixelWidth - 10;
		resHeight = cam.pixelHeight - 10;
		RenderTexture rt = new RenderTexture (resWidth, resHeight, 24);
		cam.targetTexture = rt;
		cam.Render ();
		screenShot = new Texture2D (resWidth, resHeight, TextureFormat.RGB24, false);
		// Makes rt the active target, so ReadPixels copies from it. Each call creates a new
		// texture; the render texture is released after the read.
		RenderTexture.active = rt;
		screenShot.ReadPixels (new Rect (cam.pixelRect), 0, 0);
		cam.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
        
        	
		byte[] bytes = screenShot.EncodeToPNG();
		Directory.CreateDirectory(Application.dataPath + "/screenshots");
		string filename = ScreenShotName(resWidth, resHeight);
		File.WriteAllBytes(filename, bytes);
	}
	
	public IEnumerator ApplyRender()
	{
		yield return new WaitForSeconds(1f);

	}
	
}
