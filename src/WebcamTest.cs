/*
 * Streams the first webcam onto this object's material and copies the current frame into heightmap
 * each time the Click button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebcamTest : MonoBehaviour {
    public string deviceName;
    private WebCamTexture wct;
    public Texture2D heightmap;
    public Vector3 size = new Vector3 (100f, 10f, 100f);

    void Start(){
        WebCamDevice[] WebcamDevices = WebCamTexture.devices;
        deviceName = WebcamDevices [0].name;
        // Requests 400x300 at 12 fps, but the device may deliver another size, which photo reads
        // back from wct.
        wct = new WebCamTexture (deviceName, 400, 300, 12);
        GetComponent<Renderer> ().material.mainTexture = wct;
        wct.Play ();
    }

    private void photo(){
        heightmap = new Texture2D (wct.width, wct.height);
        heightmap.SetPixels (wct.GetPixels ());
        heightmap.Apply ();
    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(10, 70, 50, 30), "Click"))
        {
            photo();
        }
    }
}
