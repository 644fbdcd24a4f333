using UnityEngine;

//Class specified for only webcam streaming(no in window displaying streamming)
//Control mannually on which object's material.texture to map
public class WebcamTextureStreamOnly : MonoBehaviour {

	/// <summary>
	/// Read by WebcamTextureStreamOnlyManager. For front- or back-facing types, it replaces this
	/// with the found device's name.
	/// </summary>
	public string selectedWebcamName = "None selected.";
	public int webcamFPS = 30;
	public int requestedWidth =100, requestedHeight =100;

	//Device itself
	WebCamTexture webcamTexture;	
	//FrameHolder for mapping texture
	internal Texture2D w_FrameHolder;

	//Boolean to determine diconnected webcam or not
	public bool webcam_online = false;

	//Determines which kind of webcam to connect
	public ConnectType _ct;
	public WebCamTexture WebcamTexture {
		get {
			return webcamTexture;
		}
		set {
			webcamTexture = value;
		}
	}

}
