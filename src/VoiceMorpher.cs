/*
 * Applies voice effects to the audio on the object tagged PlayerMorph. Start fetches that object's
 * source, reverb zone and distortion, echo and chorus filters, then resets them to a plain voice.
 * Each frame, Update writes a fixed preset of pitch, filter settings and reverb for the first flag
 * that is set, or turns the filters off when none is. The toggle methods choose which flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoiceMorpher : MonoBehaviour {

	/// <summary>
	/// Update checks Robot, Gangster, Mickey, Devil and Crazy in that order, so if several are true
	/// the earliest one wins.
	/// </summary>
	public bool Robot,Gangster,Mickey,Alien,Crazy,Drunken,Sweet,Devil;
	public AudioSource Voice;
	public AudioReverbZone VoiceReverb;
	public AudioDistortionFilter VoiceDisorton;
	public AudioEchoFilter VoiceEcho;
	public AudioChorusFilter VoiceChorus;
	public AudioHighPassFilter VoiceHighPass;
	public AudioLowPassFilter VoiceLowPass;
	public AudioReverbPreset CustromPreset;


	// Use this for initialization
	void Start () {
		// If no object has the PlayerMorph tag, FindGameObjectWithTag returns null and this line
		// throws.
		Voice=GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioSource>();
		VoiceReverb=GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioReverbZone>();
		VoiceDisorton=GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioDistortionFilter>();
		VoiceEcho=GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioEchoFilter>();
		VoiceChorus=GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioChorusFilter>();
		Voice.pitch=1;
		VoiceDisorton.enabled=false;
		VoiceEcho.enabled=false;
		VoiceChorus.enabled=false;
		VoiceDisorton.distortionLevel=0;
	}
	
	// Update is called once per frame
	void Update () {
		// Presets are rewritten every frame while a flag stays set, so any change made elsewhere
		// to these filters is overwritten on the next frame.
		if(Robot){
			// A pitch below 1 slows playback and lowers the voice, so 0.7 plays at 70% speed.
			Voice.pitch=(0.7f);
			VoiceDisorton.enabled=true;
			VoiceEcho.enabled=true;
			VoiceChorus.enabled=true;
			VoiceDisorton.distortionLevel=(0.97f);
			VoiceEcho.delay=(17);
			VoiceEcho.decayRatio=(0.57f);
			VoiceEcho.dryMix=(1);
			VoiceEcho.wetMix=(1);
			VoiceChorus.dryMix=(1);
			VoiceChorus.wetMix1=(1);
			VoiceChorus.wetMix2=(0.5f);
			VoiceChorus.wetMix3=(0.5f);
			VoiceChorus.delay=(10);
			VoiceChorus.rate=(0.8f);
			VoiceChorus.depth=(0.03f);
			VoiceChorus.feedback=(0.4f);
			VoiceReverb.reverbPreset =(AudioReverbPreset.Plain);
		}
		else if(Gangster){
			Voice.pitch=(0.4f);
			VoiceDisorton.enabled=true;
			// Echo and chorus are disabled for this preset, so the values written to them below do
			// not change the sound.
			VoiceEcho.enabled=false;
			VoiceChorus.enabled=false;
			VoiceDisorton.distortionLevel=(0.5f);
			VoiceEcho.delay=(10);
			VoiceEcho.decayRatio=(0.57f);
			VoiceEcho.dryMix=(1);
			VoiceEcho.wetMix=(1);
			VoiceChorus.dryMix=(1);
			VoiceChorus.wetMix1=(1);
			VoiceChorus.wetMix2=(0.5f);
			VoiceChorus.wetMix3=(0.5f);
			VoiceChorus.delay=(10);
			VoiceChorus.rate=(0.8f);
			VoiceChorus.depth=(0.03f);
			VoiceChorus.feedback=(0.4f);
			VoiceReverb.reverbPreset =(AudioReverbPreset.Drugged);
		}
		else if(Mickey){
			// Pitch 2 doubles playback speed, which raises the voice by one octave.
			Voice.pitch=(2);
			VoiceDisorton.enabled=true;
			VoiceEcho.enabled=false;
			VoiceChorus.enabled=true;
			VoiceDisorton.distortionLevel=(0.5f);
			VoiceEcho.delay=(10);
			VoiceEcho.decayRatio=(0.57f);
			VoiceEcho.dryMix=(1);
			VoiceEcho.wetMix=(1);
			VoiceChorus.dryMix=(0.3f);
			VoiceChorus.wetMix1=(0.01f);
			VoiceChorus.wetMix2=(0.03f);
			VoiceChorus.wetMix3=(0.03f);
			VoiceChorus.delay=(0.4f);
			VoiceChorus.rate=(0.1f);
			VoiceChorus.depth=(0.03f);
			VoiceChorus.feedback=(0.1f);
			VoiceReverb.reverbPreset =(AudioReverbPreset.Psychotic);
		}
		else if(Devil){
			// 0.16 slows playback to about a sixth of normal speed, the deepest of these presets.
			Voice.pitch=(0.16f);
			VoiceDisorton.enabled=true;
			VoiceEcho.enabled=true;
			VoiceChorus.enabled=true;
			VoiceDisorton.distortionLevel=(0.6f);
			VoiceEcho.delay=(10);
			VoiceEcho.decayRatio=(0.6f);
			VoiceEcho.dryMix=(6);
			VoiceEcho.wetMix=(0.6f);
			VoiceChorus.dryMix=(6);
			VoiceChorus.wetMix1=(6);
			VoiceChorus.wetMix2=(0.6f);
			VoiceChorus.wetMix3=(0.6f);
			VoiceChorus.delay=(16);
			VoiceChorus.rate=(0.6f);
			VoiceChorus.depth=(0.06f);
			VoiceChorus.feedback=(0.6f);
			VoiceReverb.reverbPreset =(AudioReverbPreset.Dizzy);
		}
		else if(Crazy){
			Voice.pitch=(1.2f);
			VoiceDisorton.enabled=true;
			VoiceEcho.enabled=false;
			VoiceChorus.enabled=true;
			VoiceDisorton.distortionLevel=(0.4f);
			VoiceEcho.delay=(10);
			VoiceEcho.decayRatio=(0.27f);
			VoiceEcho.dryMix=(1);
			VoiceEcho.wetMix=(2);
			VoiceChorus.dryMix=(3);
			VoiceChorus.wetMix1=(4);
			VoiceChorus.wetMix2=(5.6f);
			VoiceChorus.wetMix3=(6.6f);
			VoiceChorus.delay=(3);
			VoiceChorus.rate=(0.5f);
			VoiceChorus.depth=(0.7f);
			VoiceChorus.feedback=(0.2f);
			VoiceReverb.reverbPreset = (AudioReverbPreset.Psychotic);
		}
		else{
			Voice.pitch=(1);
			VoiceDisorton.enabled=false;
			VoiceEcho.enabled=false;
			VoiceChorus.enabled=false;
			VoiceDisorton.distortionLevel=(0);
		}
	}

	/// <summary>
	/// Flips its own flag and clears the other four. Pressing it twice returns to the plain voice,
	/// and pressing a different toggle switches presets directly.
	/// </summary>
	public void RobotOn(){
		Robot=!Robot;
		Gangster=false;
		Mickey=false;
		Devil=false;
		Crazy=false;
	}

	public void GangsterOn(){
		Gangster=!Gangster;
		Robot=false;
		Mickey=false;
		Devil=false;
		Crazy=false;
	}

	public void MickeyOn(){
		Mickey=!Mickey;
		Robot=false;
		Gangster=false;
		Devil=false;
		Crazy=false;
	}
	public void DevilOn(){
		Devil=!Devil;
		Robot=false;
		Gangster=false;
		Mickey=false;
		Crazy=false;
	}

	/// <summary>
	/// Follows the same pattern as the other toggles, so these calls never leave more than one of
	/// the five flags set.
	/// </summary>
	public void CrazyOn(){
		Crazy=!Crazy;
		Robot=false;
		Gangster=false;
		Mickey=false;
		Devil=false;
	}
}
