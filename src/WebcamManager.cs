using UnityEngine;

[System.Serializable]
public class WebcamManager : MonoBehaviour{

	public string selectedWebcamName = "None selected.";
	public bool CONNECT_WEBCAM_ON_START = false;

	public int webcamFPS = 30;
	public int requestedWidth =100, requestedHeight =100;

	//Draw window
	public bool GUI_ON = true;
	private Rect webcam_rect;
	private Rect incomingWebcam_rect;

	//Display webcam
	public GameObject targetObject;
	
	
	WebCamTexture webcamTexture;
	Texture2D stream_FrameHolder;
	Texture2D w_FrameHolder;

	Texture2D stream;
	Texture2D stream_receiver;

	//Booleans
	private bool webcam_online = false;
	private bool webcam_stream_on = false;
	private bool incoming_stream = false;
	
	//Unity lag preventor
	private double s_updateRate = 1.5;
	/// <summary>
	/// Frames sent per second. 1.5 sends one about every 0.67 s; the slider range 0.5 to 2 gives 2
	/// s to 0.5 s.
	/// </summary>
	public float streamUpdateNum = 1.5f;
	
	public ConnectType _ct;

	void Start () {
		webcam_rect 	= new Rect (20, 20, 300, 340);
		// Centres a 300 by 300 window using the screen size at start only.
		incomingWebcam_rect = new Rect(Screen.width/2 -150, Screen.height/2 - 150 , 300, 300);
		
		// 32 by 32 is only a starting size. Holders are resized to the camera before each copy,
		// and LoadImage resizes stream to each received image.
		stream = new Texture2D(32,32);
		w_FrameHolder = new Texture2D(32,32);
		stream_FrameHolder = new Texture2D(32,32);

		//Connects to webcam on start - Automatically connects to first webcame detected.
		//Driver for webcams should be installed
		if (CONNECT_WEBCAM_ON_START && WebCamTexture.devices.Length > 0) {
			switch (_ct) {
				case ConnectType.PC:
					// With no name selected, the first detected webcam is used.
					if (selectedWebcamName == "None selected.") { selectedWebcamName = WebCamTexture.devices[0].name; }
					webcam_online = true;
					webcamTexture = new WebCamTexture(selectedWebcamName, requestedWidth , requestedHeight, webcamFPS);
					webcamTexture.Play ();
					
					w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
					w_FrameHolder.Apply();
					stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
					stream_FrameHolder.Apply();
					break;

				case ConnectType.FrontFacing :
					// Uses the first front-facing device. If there is none, the webcam stays
					// offline.
					for (int i = 0; i < WebCamTexture.devices.Length; i++)
					{
						if (WebCamTexture.devices[i].isFrontFacing)
						{
							webcam_online = true;
							webcamTexture = new WebCamTexture(WebCamTexture.devices[i].name, requestedWidth , requestedHeight, webcamFPS);
							webcamTexture.Play ();
							
							w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
							w_FrameHolder.Apply();
							stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
							stream_FrameHolder.Apply();
							// This break leaves only the for loop; the break after the loop leaves
							// the switch.
							break;
						}
					}	
					break;
					
				case ConnectType.BackFacing : 
					for (int i = 0; i < WebCamTexture.devices.Length; i++) 
					{
						if (!WebCamTexture.devices[i].isFrontFacing)
						{
							webcam_online = true;
							webcamTexture = new WebCamTexture(WebCamTexture.devices[i].name, requestedWidth , requestedHeight, webcamFPS);
							webcamTexture.Play ();
							
							w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
							w_FrameHolder.Apply();
							stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
							stream_FrameHolder.Apply();
							break;
						}
					}		
				break;
			}
		}
		
		
	}


	//Display your webcam
	//Stream it
	//All Textures are set to 32 x 32 to save bandwidth
	void Update () {
		//Detects webcam changes and updates the webcam composed with each other
		if(webcam_online && targetObject != null){
			// SetPixels needs the array length to match the holder's pixel count, which is why the
			// holder is resized to the camera's current size first.
			w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
			w_FrameHolder.SetPixels(webcamTexture.GetPixels());
			w_FrameHolder.Apply();
			targetObject.GetComponent<Renderer>().material.mainTexture= w_FrameHolder;
			
		}
		//Decreases webcam streaming lag
		if(s_updateRate < Time.time)
		{
			// Frames are sent at most once per 1/streamUpdateNum seconds. The timer advances even
			// when not streaming.
			s_updateRate = Time.time + 1/(streamUpdateNum);
			if(webcam_stream_on){
				stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
				stream_FrameHolder.SetPixels(webcamTexture.GetPixels());
				stream_FrameHolder.Apply();
				 // Each frame goes as a PNG to all other peers through this object's NetworkView,
				 // which must be present.
				 byte[] bytes = stream_FrameHolder.EncodeToPNG();
				GetComponent<NetworkView>().RPC ("getStream",RPCMode.Others, bytes);
				Debug.Log("sending stream");
			}
		}

	}
	void OnGUI () {
		//You must see the window to manage your webcam.
		if(GUI_ON){
			webcam_rect = GUILayout.Window(0, webcam_rect,  DoMyWindow_webcam, "My Webcam",GUI.skin.GetStyle("window"));	
		}
		
		//Draws window when another streams on.
		if(incoming_stream){
			incomingWebcam_rect = GUILayout.Window(1, incomingWebcam_rect,  DoMyWindow_stream, "Incoming Stream",GUI.skin.GetStyle("window"));			
		}
	}	
	
	
	//Window to display streamed webcam
	//only two buttons.
	void DoMyWindow_stream(int windowID) {
		GUILayout.BeginVertical();		
		GUILayout.Label ("Streaming Webcam");
		GUILayout.Space (8f);	

		GUILayout.Label (stream_receiver);
		
		if (GUILayout.Button ("Stop Stream")){ 
			incoming_stream = false;
			// Sets the sender's webcam_stream_on to false on the other peers, stopping their
			// sending.
			GetComponent<NetworkView>().RPC ("stop_sender",RPCMode.Others, false);
		}
		GUILayout.EndVertical();
		
		GUI.DragWindow ();

	}
	
	//Window to manage streaming and displaying my own webcam
	void DoMyWindow_webcam(int windowID) {

		GUILayout.BeginVertical();		
		
		GUILayout.Label ("Your webcam:");
		GUILayout.Space (8f);	

		
		//Connect
		if(webcam_online){
			GUILayout.Label(webcamTexture);
			
			if(webcamTexture.isPlaying){
				GUILayout.BeginHorizontal();
				//Pause webcam
				if(GUILayout.Button("Pause")){
					webcamTexture.Pause();
				}
				
				//Stop webcam	
				if(GUILayout.Button("Disconnect")){
					webcamTexture.Stop();
					Destroy(webcamTexture);
					webcam_online = false;
					if(webcam_stream_on){
						webcam_stream_on = false;
						GetComponent<NetworkView>().RPC ("switchStream",RPCMode.Others, false);
					}
				}
				GUILayout.EndHorizontal();
				//Stream webcam
				if(webcam_stream_on){
					if(GUILayout.Button("Stop Stream")){
						webcam_stream_on = false;	
						GetComponent<NetworkView>().RPC ("switchStream",RPCMode.Others, false);
					}
				}else{
					if(GUILayout.Button("Stream Webcam")){
						webcam_stream_on = true;	
						GetComponent<NetworkView>().RPC ("switchStream",RPCMode.Others, true);
					}	
				}
				GUILayout.BeginHorizontal();
				// Shows seconds between frames rather than a rate. For example, 1.5 displays .67.
				GUILayout.Label("Stream Frequency: " + (1/streamUpdateNum).ToString("#.00") + " ps");
				streamUpdateNum = GUILayout.HorizontalSlider(streamUpdateNum, 0.5f, 2);
				GUILayout.EndHorizontal();

			}else{
				// If all devices vanish while paused, the window falls back to the device list.
				if(WebCamTexture.devices.Length == 0){
					webcam_online = false;
				}
				if(GUILayout.Button("Play")){
					webcamTexture.Play();
				}
			}
			
			
		}else{
			if(WebCamTexture.devices.Length == 0){
				GUILayout.Label("No webcam detected. \nPlease connect a webcam.");	
				GUILayout.Space (8f);	

			}
			GUILayout.Label("Webcams connected: " + WebCamTexture.devices.Length);	
			
			//Shows webcam list.
			foreach (WebCamDevice device in WebCamTexture.devices) {
				if(GUILayout.Button(device.name)){
					webcam_online = true;
					webcamTexture = new WebCamTexture(device.name, requestedWidth , requestedHeight, webcamFPS);
					webcamTexture.Play ();
					
					w_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
					w_FrameHolder.Apply();
					stream_FrameHolder.Resize(webcamTexture.width, webcamTexture.height);
					stream_FrameHolder.Apply();
					
				}
			}
			

		}

		GUILayout.EndVertical();
		
		GUI.DragWindow ();
		
		
	}


	//Turns on/off streaming button from other views
	//With RPC
	[RPC]
	void switchStream(bool isOn){
		incoming_stream = isOn;
	}
	
	//Turns off streaming from other views
	[RPC]
	void stop_sender(bool isOn){
		webcam_stream_on = isOn;
	}	
	//Receives webcam stream from other users
	[RPC]
	void getStream(byte[] bytes){
		// The same texture is reused for every received frame.
		stream.LoadImage(bytes);
		stream_receiver = stream;
	}
	
}
