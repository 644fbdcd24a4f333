using UnityEngine;
using System.Collections.Generic;

//Class to manage webcams
public class WebcamTextureStreamOnlyManager : MonoBehaviour {

	List<WebCamTexture> _devices;

	List<GameObject> _gameObjects;

	Texture2D w_FrameHolder;


	// Use this for initialization
	void Start () {
		_devices = new List<WebCamTexture>();
		_gameObjects = new List<GameObject>();

		w_FrameHolder = new Texture2D (32, 32);

		// Scans the scene once at start, so objects created later get no camera feed.
		GameObject[] objs = (GameObject[])GameObject.FindObjectsOfType (typeof(GameObject));

		//For adding game objects with WebcamTextureStreamOnly components
		foreach (GameObject obj in objs) {
			if(obj.GetComponent<WebcamTextureStreamOnly>()){
				_gameObjects.Add(obj);
			}
		}
		List<GameObject> gameObjectsToDelete = new List<GameObject>();

		foreach (GameObject obj in _gameObjects) {
			WebcamTextureStreamOnly w = obj.GetComponent<WebcamTextureStreamOnly>();

			// One WebCamTexture per distinct device name. Objects naming the same device share it
			// and are matched to it by name in Update.
			switch (w._ct) {
				case ConnectType.PC:
					//Check if same webcam name exists
					if(IsWebcamSame(w.selectedWebcamName)){
						continue;
					}
					
					//Check if webcam is connected.
					if(!IsConnectable(w.selectedWebcamName)){
						continue;
					}
					
					_devices.Add(new WebCamTexture(w.selectedWebcamName, w.requestedWidth , w.requestedHeight, w.webcamFPS));
					
					break;

				case ConnectType.FrontFacing :
					bool frontExists = false;
					for (int i = 0; i < WebCamTexture.devices.Length; i++)
					{
						if (WebCamTexture.devices[i].isFrontFacing)
						{
							frontExists = true;
							w.selectedWebcamName = WebCamTexture.devices[i].name;

							//Check if same webcam name exists
							if(IsWebcamSame(WebCamTexture.devices[i].name)){
								break;
							}

							_devices.Add(new WebCamTexture(w.selectedWebcamName, w.requestedWidth , w.requestedHeight, w.webcamFPS));
							break;
						}
					}
					if(!frontExists){
						// Removal waits until after the loop because a List cannot change while
						// foreach iterates it.
						gameObjectsToDelete.Add(obj);
					}	
					break;
					
				case ConnectType.BackFacing : 
					bool backExists = false;
					for (int i = 0; i < WebCamTexture.devices.Length; i++) 
					{
						if (!WebCamTexture.devices[i].isFrontFacing)
						{
							backExists= true;
							w.selectedWebcamName = WebCamTexture.devices[i].name;

							//Check if same webcam name exists
							if(IsWebcamSame(WebCamTexture.devices[i].name)){
								break;
							}

							_devices.Add(new WebCamTexture(w.selectedWebcamName, w.requestedWidth , w.requestedHeight, w.webcamFPS));
							break;
						}
					}		
					if(!backExists){
						gameObjectsToDelete.Add(obj);
					}
				break;
			}	
			
		}
		foreach (GameObject obj in gameObjectsToDelete) {
			_gameObjects.Remove(obj);
		}
		// Devices start only after every one has been created.
		foreach (WebCamTexture d in _devices) {
			d.Play();
		}
	}

	// Update is called once per frame
	void Update () {
		//Display on webcame on texture.
		foreach (WebCamTexture d in _devices) {
			foreach (GameObject obj in _gameObjects) {
				if(obj.GetComponent<WebcamTextureStreamOnly>().selectedWebcamName == d.deviceName){
					// Each object keeps its own holder, so objects on different cameras show their own frames.
					WebcamTextureStreamOnly w = obj.GetComponent<WebcamTextureStreamOnly>();
					if(w.w_FrameHolder == null){ w.w_FrameHolder = new Texture2D(32, 32); }
					w_FrameHolder = w.w_FrameHolder;
					// Resizing first keeps the holder's pixel count equal to this camera's frame,
					// which SetPixels requires.
					w_FrameHolder.Resize(d.width, d.height);
					w_FrameHolder.Apply();
					w_FrameHolder.SetPixels(d.GetPixels());
					w_FrameHolder.Apply();
					obj.GetComponent<Renderer>().material.mainTexture= w_FrameHolder;	
					
				}
			}
		}

	}

	// Cameras are stopped when the manager goes, so they do not keep capturing.
	void OnDestroy () {
		foreach (WebCamTexture d in _devices) {
			d.Stop();
		}
	}

	/*
	 * Helper methods
	 */

	//Checks same webcam name exists 
	bool IsWebcamSame(string selectedWebcamName){
		// Compares against devices already created, not against other objects' names.
		foreach (WebCamTexture d in _devices) {
			if(d.deviceName == selectedWebcamName){
				return true;
			}
		}
		return false;
	}

	//Check if webcam still connected.
	bool IsConnectable(string selectedWebcamName){
		foreach (WebCamDevice device in WebCamTexture.devices) {
			if(device.name == selectedWebcamName){
				return true;
			}
		}
		return false;
	}

}
