/*
 * Listens to a looping microphone clip and measures the loudness of its newest 1024 samples each
 * frame. When the level rises above dbSwitchHigh, a recording start is marked. Once the level
 * stays below dbSwitchLow for silenceSecondsToRecord seconds, the recorded span plus a
 * pastRecordSeconds lead-in is copied into a new clip, played on voxOutput at pitchVoice, and the
 * mic is stopped. While that clip plays, mic analysis and state changes pause; afterwards the mic
 * restarts and the TalkScript flags are reset. TalkScript.canLisenAndTalk gates the analysis, and
 * RandomTalkSound.stopTalkingScript gates the record and playback logic.
 */
using UnityEngine;

public class TalkingControl : MonoBehaviour
{
	//-------------------unity values------------------
	public bool talking = false;
	public AudioSource CharacterAudio;
	public bool DynamicFrequency = false;
	/// <summary>
	/// Mic sample rate. Start replaces it with the engine output rate when DynamicFrequency is set,
	/// and it also sizes pastRecord.
	/// </summary>
	public int FREQUENCY = 22050;
	/// <summary>
	/// Window length for each RMS and spectrum read; the samples and spectrum arrays are allocated
	/// to this size.
	/// </summary>
	private const int SAMPLECOUNT = 1024;
	public int clamp = 160;
	/// <summary>
	/// RMS that maps to 0 dB: 0.1 gives 0 dB, 1.0 gives 20 dB and 0.01 gives -20 dB.
	/// </summary>
	private const float REFVALUE = 0.1f;
	/// <summary>
	/// Spectrum bins at or below this magnitude are ignored when the pitch peak is picked.
	/// </summary>
	private const float THRESHOLD = 0.02f;
	public float silenceSecondsToRecord = 1;
	public int outputRate = 22050;
	private const float ALPHA = 0.05f;
	private float rmsValue;
	private float dbValue;
	public float dbValuePlay;
	private float pitchValue;
	public float pitchVoice = 1.5f;
	private float peakPowerForChannel;
	private float[] samples;
	private float[] tempSamples;
	private float[] spectrum;
	//-----------------------sorted---------------------
	private int bufferSize;
	private int numBuffers;
	public bool outputDynamicFrequency = false;
	/// <summary>
	/// Level that starts a recording or cancels a pending stop. Together with dbSwitchLow it forms
	/// a band, so 10 dB needs an RMS above about 0.316.
	/// </summary>
	public int dbSwitchHigh = 10;
	public int dbSwitchLow = 0;
	/// <summary>
	/// Lead-in length in samples, pastRecordSeconds * FREQUENCY; 1 s at 22050 Hz gives 22050.
	/// </summary>
	private int pastRecord;
	public int maxRecordLength = 50;
	public int debugLog = 0;
	public float pastRecordSeconds = 1;
	private bool recOutput = false;
	private string micName = "Built-in Microphone";
	/// <summary>
	/// 0 means no stop is pending; otherwise it holds the Time.time after which a still-quiet
	/// recording ends.
	/// </summary>
	private float stopRecording = 0;
	/// <summary>
	/// Time.time until which the produced clip plays; mic analysis and recording transitions wait
	/// for it.
	/// </summary>
	private float waitTillFinishedPlaying = 0;
	public AudioSource voxOutput;
	public AudioSource myOwnAudioSource;
	//----------------
	private int samplesOffset = 0;
	private int startPosition = 0;
	//----------------display objects-------
	public bool restartMic = false;
	public GameObject resultDisplay;
	public GameObject dbListener;
	public GameObject fps;
	private float smoothFps = 30;
	//-------------------------------
	//-----------------------attempt to control loops----
	public bool TalkingLoop = false;
	public bool LisenLoop = false;
	public bool isTalking = false;
	public bool isLisen = false;
	public AudioToTalk TalkScript;
	//-----------------------attempt to control loops end-----
	private float startTimeBeforeRecord=0;
	private RandomTalkSound RandomTalkScript;

	// Use this for initialization
	
	
	public void Start()
	{
		RandomTalkScript = GetComponent<RandomTalkSound>();
		
		if (DynamicFrequency)
		{
			FREQUENCY = AudioSettings.outputSampleRate;
			if (debugLog > 0)
				Debug.Log("Dynamic Frequency Mic: "+FREQUENCY);
		}
		if(outputDynamicFrequency)
		{
			outputRate = AudioSettings.outputSampleRate;
			if (debugLog > 0)
				Debug.Log("Dynamic Frequency Output File: "+outputRate);
		}
		samples = new float[SAMPLECOUNT];
		spectrum = new float[SAMPLECOUNT];	

		
		AudioSettings.outputSampleRate = outputRate;	
		
		recOutput = false;
		stopRecording = 0;
		waitTillFinishedPlaying = 0;
		
		StartMicListener();
		
		if (dbListener)
		{
			dbListener.GetComponent<GUIText>().material.color = Color.green;
		}
		if(fps)
		{
			fps.GetComponent<GUIText>().material.color= Color.red;
		}
		if (resultDisplay)
		{
			resultDisplay.GetComponent<GUIText>().material.color = Color.blue;
		}
		
		// Computed after FREQUENCY may have been replaced, so the lead-in count matches the rate
		// the mic was started with.
		pastRecord = (int) (pastRecordSeconds * FREQUENCY);
	}
	
	public void Update()
	{
		Fps();
		
		// No mic analysis happens while the produced clip plays, so dbValue keeps its last value
		// until playback ends.
		if (waitTillFinishedPlaying < Time.time)
		{
			if (TalkScript.canLisenAndTalk)
			{
				if(startTimeBeforeRecord<Time.realtimeSinceStartup)
				{
					voxOutput.GetComponent<AudioSource>().Stop();
					voxOutput.GetComponent<AudioSource>().clip = null;
					
					AnalyzeSoundMic();
				}
			}
			else
			{
				// While listening is not allowed this deadline keeps moving forward, so analysis
				// resumes only pastRecordSeconds + 0.1 s after canLisenAndTalk turns true.
				startTimeBeforeRecord = Time.realtimeSinceStartup+pastRecordSeconds + 0.1f;
			}
		}
		
		if (!RandomTalkScript.stopTalkingScript)
		{
			RecordAndPlaySound();
		}
		
		
		
		if (debugLog > 1)
			Debug.Log("RMS: " + rmsValue.ToString("F2")+" (" + dbValue.ToString("F1") + " dB)\n");
	}
	
	
	
	public void RecordAndPlaySound()
	{
		if (waitTillFinishedPlaying > Time.time)
		{
			Voice("talk");
			isLisen = false;
		}

		if (recOutput )
		{
			isLisen = true;
			if (debugLog > 0)
				Debug.Log("############ writing clip");
			if (resultDisplay)
			{
				resultDisplay.GetComponent<GUIText>().text = "Writing Clip";
			}
		}
		
		// restartMic is set once a clip has been produced. After its playback ends, the mic, which
		// was stopped with Microphone.End, is reopened and TalkScript is told talking is over.
		if (restartMic && waitTillFinishedPlaying < Time.time)
		{
			if (debugLog > 0)
				Debug.Log("Mic restarted");
			if (resultDisplay)
			{
				resultDisplay.GetComponent<GUIText>().text = "Mic restarted";
			}
			StartMicListener();
			
			restartMic = false;
			
			Voice("stop");
			TalkScript.isOnTalking = false;
			TalkScript.canRandomTalk = true;
		}
		
		if (dbValue > dbSwitchHigh && recOutput == false && waitTillFinishedPlaying < Time.time)
		{
			if (debugLog > 0)
				Debug.Log("Start Record Sound");
			
			startPosition = Microphone.GetPosition(micName);
			recOutput = true;
			TalkScript.isOnTalking = false;
			TalkScript.canRandomTalk = true;
		}
		if (debugLog > 2)
			Debug.Log("Silence time: " + Time.time + " stop: " + stopRecording);
		// The first quiet frame arms a stop deadline; the stopRecording == 0 test keeps later
		// quiet frames from pushing that deadline back.
		if (dbValue < dbSwitchLow && recOutput == true && stopRecording == 0 && waitTillFinishedPlaying < Time.time)
		{
			if (debugLog > 0)
				Debug.Log("stoprecording");
			
			stopRecording = Time.time + silenceSecondsToRecord; 
			
		}
		
		// The recording is cut only if it is still quiet after the deadline. The else branch below
		// clears the deadline if the level rises again while recording.
		if (dbValue < dbSwitchLow && recOutput == true && Time.time > stopRecording && waitTillFinishedPlaying < Time.time)
		{
			
			LisenLoop = false;
			

			
			if (resultDisplay)
			{
				resultDisplay.GetComponent<GUIText>().text = "PLAY";
			}
			
			if (debugLog > 0)
				Debug.Log ("Stop Record Sound");
			
			recOutput = false;
			
			stopRecording = 0;
			
			
			
			// The end position is read before Microphone.End runs below. The lead-in start is
			// startPosition minus pastRecord, wrapped past the clip start when that would be
			// negative.
			int endPosition = Microphone.GetPosition(micName);
			
			
			//lenge for sub "audio" arrays
			int length = 0;
			int myPastPosition = 0;
			
			//determine the start and end position of the recorded audio, based on how much was recorded and how much we need before the sound

			if (startPosition >= pastRecord)
			{
				myPastPosition = startPosition - pastRecord;
			}
			else
			{
				//if negative use endposition
				myPastPosition = (startPosition + myOwnAudioSource.GetComponent<AudioSource>().clip.samples) - pastRecord;
			}
			
			
			//the safety normale endpositie after stop checked
			if (myPastPosition < endPosition)
			{
				length = endPosition - myPastPosition; 
			}
			else
			{
				// Wrapped span example: a 51 s clip at 22050 Hz holds 1124550 samples.
				// startPosition 10000 gives a lead-in start of 1112500, and endPosition 30000 then
				// gives 12050 + 30000 = 42050 samples.
				length = (myOwnAudioSource.GetComponent<AudioSource>().clip.samples - myPastPosition) + endPosition;
			}
			
			
			
			if (debugLog > 0)
				Debug.Log("Length: "+length+ " "  + myOwnAudioSource.GetComponent<AudioSource>().clip.samples + " "
				          + startPosition + " " + endPosition);
			
			//generate new sub array with the length of sub array
			tempSamples = new float[length];
			//get data from the lead-in start
			myOwnAudioSource.GetComponent<AudioSource>().clip.GetData(tempSamples, myPastPosition);
			
			//generate and copy the audio to voxOutput
			voxOutput.GetComponent<AudioSource>().clip = AudioClip.Create("VoxOutput", tempSamples.Length,  myOwnAudioSource.GetComponent<AudioSource>().clip.channels ,
			                                                              myOwnAudioSource.GetComponent<AudioSource>().clip.frequency, false, false);
			// The new clip copies the mic clip's channels and frequency with streaming off, so
			// SetData fills every extracted sample from offset 0.
			voxOutput.GetComponent<AudioSource>().clip.SetData(tempSamples, 0);  
			
			//set pitch
			voxOutput.GetComponent<AudioSource>().pitch = pitchVoice;
			
			//Stoped the micLisener, we dont need this at the moment
			Microphone.End(micName);
			
			if (!RandomTalkScript.stopTalkingScript)
			{
				//and place the output/talking sample to play
				voxOutput.GetComponent<AudioSource>().Play();
			}
			else
			{
				myOwnAudioSource.GetComponent<AudioSource>().clip = null;
			}
			
			if (resultDisplay)
			{
				resultDisplay.GetComponent<GUIText>().text = "Playing CLip";
			}
			if (debugLog > 0)
				Debug.Log("playtime: " + voxOutput.GetComponent<AudioSource>().clip.length);
			
			//wait till the clip has finished playing before we restart all things.
			waitTillFinishedPlaying = voxOutput.GetComponent<AudioSource>().clip.length + Time.time;
			
			// The mic restarts on the first frame after waitTillFinishedPlaying, which was set
			// just above from the clip length.
			restartMic = true;
		}
		else if (dbValue > dbSwitchHigh && recOutput == true && waitTillFinishedPlaying < Time.time)
		{
			if (debugLog > 0)
				Debug.Log("stoprecording reset");
			stopRecording = 0;
		}		
	}
	
	private void Voice(string todo)
	{
		if (debugLog > 0)
			Debug.Log("Talk movement:" + todo + " pitch: "+ pitchValue + " dbvalue: " + dbValuePlay);
	}
	
	public void StartMicListener()
	{
		if (debugLog > 0)
			Debug.Log("start mic");
		// Looping clip of maxRecordLength plus the whole seconds of pastRecordSeconds (1.5
		// truncates to 1). Its write position wraps to 0, and the wrap handling in both analysis
		// and extraction relies on that.
		myOwnAudioSource.GetComponent<AudioSource>().clip = Microphone.Start(micName, true, maxRecordLength + (int) pastRecordSeconds, FREQUENCY);
		
		int counter = 0;
		// Busy-waits within this frame until the mic reports a write position, giving up after
		// 1000 polls.
		while (Microphone.GetPosition(micName) <= 0)
		{
			counter++;
			if(counter > 1000)
			{
				if (debugLog > 0)
					Debug.Log("NO MIC FOUND !!!!!!!");
				break;
			}
		}
	}
	
	
	
	private void AnalyzeSoundMic()
	{
		int position = Microphone.GetPosition(micName);
		
		//read the last SAMPLECOUNT samples before the mic position, wrapping to the end of the clip if needed
		if (position > SAMPLECOUNT)
			position = Microphone.GetPosition(micName) - SAMPLECOUNT;
		else
			position = myOwnAudioSource.GetComponent<AudioSource>().clip.samples - SAMPLECOUNT;
		
		if (debugLog > 3)
			Debug.Log("audio clip samples: " + GetComponent<AudioSource>().clip.samples);
		
		//establishing first data gap
		myOwnAudioSource.GetComponent<AudioSource>().clip.GetData(samples, position);
		
		float sum = 0;
		for (int i=0; i < SAMPLECOUNT; ++i)
		{
			sum += Mathf.Pow (samples[i], 2);	//squared sample value
			
		}
		

		rmsValue = Mathf.Sqrt (sum / SAMPLECOUNT); //SAMPLECOUNT = 1024
		//convert to dB and clamp the lower limit
		dbValue = 20 * Mathf.Log10 (rmsValue / REFVALUE);
		
		// Silence gives an RMS of 0, which is negative infinity dB; the clamp holds it at -clamp,
		// which is -160 by default.
		if (dbValue < - clamp)
			dbValue = - clamp;
		
		if (dbListener)
		{
			dbListener.GetComponent<GUIText>().text = "db " + dbValue;
		}
		
		if (debugLog > 3)
			Debug.Log("MicPosition: " + Microphone.GetPosition(micName) + " Offset: " + Microphone.GetPosition(micName)/SAMPLECOUNT + " Samples: " + GetComponent<AudioSource>().clip.samples + " Channels: " + GetComponent<AudioSource>().clip.channels  +
		          " timer: " + Time.time + " cliplength: " + samples.Length + "offset " + samplesOffset );	
	}
	
	private void AnalyzeSoundPlayOutput()
	{
		
		// Measures the playing output the same way as the mic but stores the result in
		// dbValuePlay, leaving dbValue, which drives recording, untouched.
		TalkScript.isOnTalking = true;
		
		//similar to the mic, we now analyse the sound output

			voxOutput.GetComponent<AudioSource>().GetOutputData(samples, 0);
			
			float sum = 0;
			for (int i=0; i < SAMPLECOUNT; ++i)
			{
				sum += Mathf.Pow (samples[i], 2);		
			}
			
			rmsValue = Mathf.Sqrt (sum / SAMPLECOUNT);
			dbValuePlay = 20 * Mathf.Log10 (rmsValue / REFVALUE);
			
			
			if (dbValuePlay < - clamp)
			{
				dbValuePlay = - clamp;
				
			}
			
			
			
			
			
			voxOutput.GetComponent<AudioSource>().GetSpectrumData(spectrum, 0, FFTWindow.BlackmanHarris);
			
			float maxV = 0;
			var maxN = 0;
			
			for (int i=0; i < SAMPLECOUNT; ++i)
			{ // find max 
				if (spectrum[i] > maxV && spectrum[i] > THRESHOLD)
				{
					maxV = spectrum[i];
					maxN = i; // maxN is the index of max
				}
			}
			
			float freqN = maxN; // pass the index to a float variable
			// Shifts the peak index by half the difference of the squared neighbour ratios. Equal
			// neighbours leave it unchanged, and a stronger right neighbour moves it up.
			if (maxN > 0 && maxN < SAMPLECOUNT-1)
			{ // interpolate index using neighbours
				var dL = spectrum[maxN-1]/spectrum[maxN];
				var dR = spectrum[maxN+1]/spectrum[maxN];
				freqN += 0.5f * (dR*dR - dL*dL); // freq can give us as the pitch to make it sound like boy, girl or monster etc.
			}
			// Converts the bin index to Hz at 24000/1024, about 23.4 Hz per bin, so index 10 gives
			// about 234 Hz.
			pitchValue = freqN * 24000 / SAMPLECOUNT;
	}
	
	private void Fps()
	{
		// Exponential smoothing that gives the new frame rate a weight of 0.1: starting from 30, a
		// 60 fps frame gives 33.
		smoothFps = (smoothFps * 0.9f) + (1/Time.deltaTime) * 0.1f;
		if (debugLog > 4)
			Debug.Log("smoothFPS: " + smoothFps);
		if (fps)
		{
			fps.GetComponent<GUIText>().text = System.Convert.ToString(smoothFps);
		}		
	}
	
	private void fixedUpdate()
	{
	}
	
}
