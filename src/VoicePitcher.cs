using UnityEngine;

public class VoicePitcher : MonoBehaviour {

	public AudioSource AudioToPitch;
	public float pitchValue;
	// Use this for initialization
	void Start () 
	{
		pitchValue = 1f;
	}

	public void PlusPitch()
	{
		// 0.25 steps bound pitch to 0.25–1.75: 1.5 still rises to 1.75.
		if (pitchValue <= 1.5f)
		{
			pitchValue = pitchValue + 0.25f;
		}
		}
	public void MinusPitch()
	{
		if (pitchValue >= 0.5f)
		{
			pitchValue = pitchValue - 0.25f;
		}
		}

	// Update is called once per frame
	void Update () 
	{
		// Written every frame, so it overrides any other pitch set on this source.
		AudioToPitch.pitch = pitchValue;
	}
}
