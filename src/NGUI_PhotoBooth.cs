using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUI_PhotoBooth : MonoBehaviour {

	//===============================================
	// Name of the webcam (not shown, but could be used for displaying in a string value)
	public string selectedWebcamName = "None selected.";
	//Rotation of the webcam preview for GUI.
	public float rotAngle;
	// Requested 'width' and 'height' of the webcam stream
	public float requestedWidth = 100.0f;
	public float requestedHeight = 100.0f;
	// Requested FPS of the webcam
	public int webcamFPS;
	// A GameObject whose rotation follows the webcam
	public GameObject targetObject;
	// Streaming
	public float streamUpdateNum = 1.5f;

	// This is our webcam, [handled internally], not visable [in the editor]
	private WebCamTexture webcamTexture;
	// Connect webcam on start?
	public bool CONNECT_WEBCAM_ON_START = false;
	public GameObject FacePlaceMask;



	// Image renderer for our current frame [incase you want to use it]
	private Texture2D stream_FrameHolder;

	// Image renderer for our current frame [incase you want to use it]
	private Texture2D w_FrameHolder;

	// Image renderer for our incoming webcam texture [incase you want to use it]
	private Texture2D stream_receiver;

	// For gui display 'states'
	private bool webcam_online = false;
	private bool webcam_stream_on = false;
	private bool incoming_stream = false;

	// rect for the gui containing the webcam
	private Rect webcam_rect;
	private Rect incomingWebcam_rect;

	// for streaming purpose
	private Texture2D stream;
	public double Aspect;

	public bool PauseCam;

	// next time the stream is updated
	private double s_updateRate = 1.5;

	//===============================================

	public Quaternion baseRotation;
	//===============================================
	public bool GUI_ON = true;
	public string scenetoload;

	public bool hasCaptured;

	public ConnectType _ct = ConnectType.FrontFacing;
	public float PX;
	public float PY;
	public float PivotXPosition;
	public float PivotYPosition;
	public Texture2D PlacingMask;
	public Vector2 pivotPoint;
	public bool Development;
	public bool ShowMask;
	public Vector2 GUIFeedBackScale;
	public float GUIScaleX;
	public float GUIScaleY;
	
	//===============================================
	// Use this for initialization

	private IEnumerator Start() {
		// Start waits for the permission prompt to finish, and the camera starts only when both
		// camera and microphone access are granted. If either is refused, nothing starts and OnGUI
		// draws nothing.
		yield return Application.RequestUserAuthorization(UserAuthorization.WebCam | UserAuthorization.Microphone);
		if (Application.HasUserAuthorization(UserAuthorization.WebCam | UserAuthorization.Microphone)) {
			StartIt();
		}
	}

	public void StartIt() {
		this.ShowMask = true;
		//SETS ROTATION
		baseRotation = targetObject.transform.rotation;
		//SETS UP REQUEST WIDTH
		hasCaptured = false;
		// Screen height over width as a double, e.g. 1920x1080 gives about 1.78. Drawn heights use
		// Screen.width/Aspect, which is 1080/1.78 = 607.5 on that screen.
		Aspect = ((Screen.height)*1.0 / Screen.width);
		requestedWidth = Mathf.Clamp(   Screen.width , 256, 2048);
		// Both sizes are clamped from Screen.width, so the request is square. A 1080-wide screen
		// asks for 1080x1080, and a 200-wide screen is raised to 256.
		requestedHeight = Mathf.Clamp(  Screen.width , 256, 2048);

		// Android opens the rear camera first and every other platform opens the front camera.
		if (Application.platform == RuntimePlatform.Android){
			StartBackFaceCam();
		}else{
			StartFrontFaceCam();
		}
	}

	void OnGUI(){if (webcam_online){

		if(Application.platform == RuntimePlatform.Android){
			pivotPoint = new Vector2(PX,PY);
		
		}else{
			if(Development){
				pivotPoint = new Vector2(PX,PY);
			
			}else{
				pivotPoint = new Vector2(PX,PY);
			}
		}
		
		// w_FrameHolder stays a 32x32 blank texture until frames are copied into it, so drawing
		// before the first camera frame shows that blank image.
		Texture2D finalImage = w_FrameHolder; //init texture for frame incase porgram is trying to display texture before its ready

		//control gui
		if(!hasCaptured){

			//mobile camera
			if (Application.platform == RuntimePlatform.Android) {
				if(_ct != ConnectType.FrontFacing){
					Matrix4x4 s_mtx = GUI.matrix;
					// Rotation and scale change GUI.matrix around pivotPoint. The matrix is saved
					// before the draw and put back after it, so the mask below is drawn without
					// the rotation.
					GUIUtility.RotateAroundPivot(rotAngle, pivotPoint );
					GUIUtility.ScaleAroundPivot(GUIFeedBackScale, pivotPoint);
					GUI.DrawTexture(new Rect(PivotXPosition,PivotYPosition, Screen.width, Screen.width/(float)Aspect), finalImage);
					GUI.matrix = s_mtx;
					
					
					//mask
					if(ShowMask){GUI.DrawTexture(new Rect(Screen.width,(Screen.height/2)-(Screen.width/2),(Screen.width*-1),Screen.width), PlacingMask);}
				}else{
					Matrix4x4 s_mtx = GUI.matrix;
					GUIUtility.RotateAroundPivot(rotAngle, pivotPoint );
					GUIUtility.ScaleAroundPivot(GUIFeedBackScale, pivotPoint);
					// A negative width mirrors the picture horizontally, which is how the front
					// camera preview is flipped.
					GUI.DrawTexture(new Rect(PivotXPosition,PivotYPosition, (Screen.width*-1), Screen.width/(float)Aspect), finalImage);
					GUI.matrix = s_mtx;
					
					//mask
					if(ShowMask){GUI.DrawTexture(new Rect(Screen.width,(Screen.height/2)-(Screen.width/2),(Screen.width*-1),Screen.width), PlacingMask);}
		
				}
			
			}else{ //other platforms
		if(Development){
					Matrix4x4 s_mtx = GUI.matrix;
					GUIUtility.RotateAroundPivot(rotAngle, pivotPoint );
					GUIUtility.ScaleAroundPivot(GUIFeedBackScale, pivotPoint);
					GUI.DrawTexture(new Rect(PivotXPosition,PivotYPosition, (Screen.width*-1)/(float)Aspect, Screen.width), finalImage);
					GUI.matrix = s_mtx;
				
					
					//mask
					if(ShowMask){GUI.DrawTexture(new Rect(Screen.width,(Screen.height/2)-(Screen.width/2),(Screen.width*-1),Screen.width), PlacingMask);}
				}else{
					Matrix4x4 s_mtx = GUI.matrix;
					GUIUtility.RotateAroundPivot(rotAngle, pivotPoint );
					GUI.DrawTexture(new Rect(PivotXPosition,PivotYPosition, (Screen.width*-1), Screen.width/(float)Aspect), finalImage);
					GUI.matrix = s_mtx;
					
					//mask
					if(ShowMask){GUI.DrawTexture(new Rect(Screen.width,(Screen.height/2)-(Screen.width/2),(Screen.width*-1),Screen.width), PlacingMask);}
				}
				
			}

			
			
		}
		
		
	}}

	//start default camera front or back
	void StartCam(){}

	//unload webcam
	public void ReloadLevel(){
		// The camera is stopped only when it is online and targetObject is set. The scene reload
		// happens in every case.
		if(webcam_online){
			if(targetObject != null){
				webcamTexture.Stop();
				webcamTexture = null;
				webcam_online = false;

			}
		}
		Application.LoadLevel(scenetoload);
		
	}

	// Update is called once per frame
	void Update () {
	// Update recomputes the pivot and draw offsets every frame, so OnGUI always uses values for
	// the current screen size and the current camera direction.
	if (Application.platform == RuntimePlatform.Android) {
			if(_ct != ConnectType.FrontFacing){
			//setup position mask
			rotAngle=90f;
			GUIFeedBackScale = new Vector2(1,1);
			PX =(Screen.width/2);
			PY =(Screen.height/2);
			
			// For the rear camera, on a 1080x1920 screen this gives (1920-2160)+(960-540) = 180,
			// with PivotYPosition = 960-1080 = -120.
			PivotXPosition = (Screen.height -( Screen.width *2))+((Screen.height/2)-(Screen.width/2));
			PivotYPosition = (Screen.height/2)-(Screen.width);
			}else{
			//setup position mask
			rotAngle=90f;
			GUIFeedBackScale = new Vector2(1,1);
			PX =(Screen.width/2);
			PY =(Screen.height/2);
				
			PivotXPosition =Screen.width;
			PivotYPosition = (Screen.height/2)-( (Screen.width/2));
				
			}

			
		}else{
			if(Development){
				//setup position mask
				rotAngle=90f;
				GUIFeedBackScale = new Vector2(1,1);
				PX =(Screen.width/2);
				PY =(Screen.width/2);
				
				PivotXPosition = (Screen.height -( Screen.width *2))+((Screen.height/2)-(Screen.width/2));
				PivotYPosition = (Screen.height/2)-(Screen.width/2);
			
			}else{
				//setup position mask
				rotAngle=0f;
				PX =(Screen.width/2);
				PY =(Screen.height/2);
				
				PivotXPosition = Screen.width;
				PivotYPosition = (Screen.height/2)-((Screen.width/2)/(float)Aspect);
			}
			
		}


		// when webcam streaming is online [and object defined]
		if(!PauseCam){
			if(webcam_online){
				if (targetObject != null){
					// Copies the camera pixels into the preview texture each frame. w_FrameHolder
					// is resized to the camera's current size first, since the camera reports a
					// placeholder size until its first frame arrives.
					w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
					w_FrameHolder.SetPixels(webcamTexture.GetPixels()); // update images from camera
					w_FrameHolder.Apply();//apply frame
					webcamTexture.Play();//play webcam
				}
				
				//=============
			}
		}else{ // pause the cam
			if(webcam_online){
				if (targetObject != null){
					// While paused, the target object turns by the camera's reported video
					// rotation about the up axis, relative to the rotation saved in StartIt.
					targetObject.transform.rotation =  baseRotation * Quaternion.AngleAxis(webcamTexture.videoRotationAngle, Vector3.up); //rotate the object for webcam display
					webcamTexture.Pause();//pause webcam
				}
				
				//=============
			}
		}


		//control the update times on stream [for framerate control]
		if(Time.time > s_updateRate){ // rate at which to update stream
			// Schedules the next stream frame 1/streamUpdateNum seconds ahead, so the default 1.5
			// sends about one PNG every 0.67 s. A value of zero divides to infinity and no further
			// frame is sent.
			s_updateRate = Time.time + 1.0 / streamUpdateNum; // update time next time
			if(webcam_stream_on){
				
				stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
				stream_FrameHolder.SetPixels(webcamTexture.GetPixels()); // update images from camera to preview bit
				stream_FrameHolder.Apply();//apply cam textures
				// Each sent frame is a full PNG of the camera image, sent to all other peers
				// through the getStream RPC.
				byte[] buff = stream_FrameHolder.EncodeToPNG(); //load to memory
				GetComponent<NetworkView>().RPC("getStream",RPCMode.Others,buff); // send via RPC to peers
				print ("sending stream");
				
				//=============
			}
		}

	
	
	
	}

	public void PauseWebCam(){
		if(webcam_online){
			PauseCam = true;
		}
		
	}

	public void DisablePauseWebCam(){
		if(webcam_online){
			PauseCam = false;
		}	
		
	}

	//disconnects cam
	public void DisconnectCam(){
		
		if (webcam_online) {
			if(webcamTexture.isPlaying || PauseCam){
				webcamTexture.Stop();//stop webcam
				webcam_online = false;
			}
		}else{
			
			//notify that it hasn't worked.
			if(WebCamTexture.devices.Length == 0){
				webcam_online = false;
			}
			
		}
	}



	//stop remote stream
	public void StopStream(){
		if (webcam_online) {
			// The "off" message is sent only when the stream was actually on and the camera is
			// playing, so repeated calls send nothing.
			if(webcamTexture.isPlaying && webcam_stream_on){
				webcam_stream_on = false;
				GetComponent<NetworkView>().RPC("switchStream",RPCMode.Others,false);
				
			}
		}else{
			
			//notify that it hasn't worked.
			if(WebCamTexture.devices.Length == 0){
				webcam_online = false;
			}
		}
	}


	//send remote stream
	public void StreamCam(){
		if (webcam_online) {
			if(webcamTexture.isPlaying && !webcam_stream_on){
				webcam_stream_on = true;
				GetComponent<NetworkView>().RPC("switchStream",RPCMode.Others,true);
				
			}
		}else{
			
			//notify that it hasn't worked.
			if(WebCamTexture.devices.Length == 0){
				webcam_online = false;
			}
		}
		
	}


	//=========================================
	//start cam facing users
	public void StartFrontFaceCam(){StartCoroutine(StartFrontFaceCamRoutine());}
	/// <summary>
	/// Stops streaming and the current camera, then waits one second before opening the new device.
	/// </summary>
	public IEnumerator StartFrontFaceCamRoutine(){
		
		//stops streaming
		StopStream();
		
		//disconnects cam
		DisconnectCam();
		
		//wait before switching cam
		yield return new WaitForSeconds(1.0f);
		
		
		webcam_rect = new Rect(20,20,300,300);
		incomingWebcam_rect = new Rect(Screen.width/2,Screen.height/2,300,300);
		
		// The frame textures are rebuilt on each switch; Update resizes them to the camera's size
		// before each copy.
		stream = new Texture2D(32,32);
		w_FrameHolder = new Texture2D(32, 32);
		stream_FrameHolder = new Texture2D(32, 32);
		
		//Mobile keeps its rotation
		if (Application.platform != RuntimePlatform.Android){
			// Off Android, the target object is reset to face up (90 degrees on X) when the front
			// camera starts.
			targetObject.transform.rotation = Quaternion.Euler(90,0,0);
		}
		
		_ct = ConnectType.FrontFacing;
		
		
		//start webcam
		for(int i = 0;i<WebCamTexture.devices.Length;i++){
			if(WebCamTexture.devices[i].isFrontFacing){
				webcam_online = true;
				webcamTexture = new WebCamTexture(WebCamTexture.devices[i].name,(int)requestedWidth,(int)requestedHeight,webcamFPS);//for camera
				webcamTexture.Play();//play webcam
				w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height); // set preview window texture to the same size as camera
				w_FrameHolder.Apply();//apply cam textures
				stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height); // set preview window texture to the same size as camera
				stream_FrameHolder.Apply();//apply cam textures
				break;//only the first front-facing camera is started
			}
		}
		
		
		PauseCam = false;
	}
	
	//start cam facing away
	public void StartBackFaceCam(){StartCoroutine(StartBackFaceCamRoutine());}
	public IEnumerator StartBackFaceCamRoutine(){
		
		//stops streaming
		StopStream();
		
		//disconnects cam
		DisconnectCam();
		
		//wait before switching cam
		yield return new WaitForSeconds(1.0f);
		
		webcam_rect = new Rect(20,20,300,300);
		incomingWebcam_rect = new Rect(Screen.width/2,Screen.height/2,300,300);
		
		stream = new Texture2D(32,32);
		w_FrameHolder = new Texture2D(32, 32);
		stream_FrameHolder = new Texture2D(32, 32);
		
		_ct = ConnectType.BackFacing;
		
		
		//start webcam
		for(int i = 0;i<WebCamTexture.devices.Length;i++){
			// Any device that is not front-facing counts as a rear camera, and the first such
			// device is started.
			if(!WebCamTexture.devices[i].isFrontFacing){
				webcam_online = true;
				webcamTexture = new WebCamTexture(WebCamTexture.devices[i].name,(int)requestedWidth,(int)requestedHeight,webcamFPS);//for camera
				webcamTexture.Play();//play webcam
				w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height); // set preview window texture to the same size as camera
				w_FrameHolder.Apply();//apply cam textures
				stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height); // set preview window texture to the same size as camera
				stream_FrameHolder.Apply();//apply cam textures
				break;//only the first rear camera is started
				
				
				
			}
		}
		
		
		
		
	PauseCam = false;
	}

	//=========================================
	
	
	//handle switching the sender
	[RPC] private void switchStream(bool isOn){
		// Records whether the remote peer has switched its stream on or off.
		incoming_stream = isOn; //controls if remote player is allowed to stream to local
	}
	//handle sto retreving the sender
	[RPC] private void stop_sender(bool isOn){
		// A remote peer can only turn the local stream off here. Turning it back on is left to
		// StreamCam.
		if(!isOn){
			webcam_stream_on = false; //controls streaming of da'cam, switching it on is left to StreamCam
		}
	}
	
	//get stream of incoming media as texture2d for composiition/display
	[RPC] private void getStream(byte[] bytes)
	{
		// LoadImage resizes the stream texture to fit the incoming PNG, so the 32x32 starting size
		// does not limit received frames. A frame can arrive before the camera routine made it.
		if(stream == null){ stream = new Texture2D(32,32); }
		stream.LoadImage(bytes); // load bytes[] into texture2d target
		stream_receiver = stream; // change stream into render texture
	}
	
	
}
