using UnityEngine;
using UnityEngine.UI;
using FlurryAdLib;
public class VIDEOADCOntrol : MonoBehaviour {
	public bool VideoADButtonCallActive;
	// Use this for initialization
	void Start () {
		// Overwrites the stored Status key with Active every time this starts.
		PlayerPrefs.SetString("Status","Active");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
