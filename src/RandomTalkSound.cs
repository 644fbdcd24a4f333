/*
 * Plays a character's voice clips by mood, in German or English, and moves two facial blend shapes
 * toward each mood's pose. Start reads the "Language" preference, sets the first mood ("Welcome"
 * in the title scene, "Great" otherwise) and caches clip counts. Update then plays one greeting,
 * which starts ChangeMood; four seconds later that sets the mood to "Happy" and starts the endless
 * DevelopmentRandomPlay loop, which feeds EmoState into PlayRandomVoice. While the shared
 * AudioSource plays, Update switches off the talking components, and WaitTillFinishClipIsPlaying
 * switches them back on once the source is idle.
 */
using UnityEngine;
using System.Collections;

public class RandomTalkSound : MonoBehaviour 
{
	public AudioSource CharacterAudio;
	//Deutsche Audio Clips
	public AudioClip[] WelcomeVoice;
	public AudioClip[] JokeVoice;
	public AudioClip[] HappyVoice;
	public AudioClip[] AngryVoice;
	public AudioClip[] NeutralVoice;
	public AudioClip[] SadVoice;
	//Englische Audio Clips
	public AudioClip[] WelcomeVoiceEnglish;
	public AudioClip[] JokeVoiceEnglish;
	public AudioClip[] HappyVoiceEnglish;
	public AudioClip[] AngryVoiceEnglish;
	public AudioClip[] NeutralVoiceEnglish;
	public AudioClip[] SadVoiceEnglish;
	//Amounts of Voice Clips-Deutsch
	public int WelcomeAmount;
	/// <summary>
	/// Start overwrites every amount with its array length, so Inspector values are discarded; each
	/// amount is the exclusive upper bound for a random clip index.
	/// </summary>
	public int JokeAmount;
	public int HappyAmount;
	public int AngryAmount;
	public int NeutralAmount;
	public int SadAmount;
	//Amounts of Voice Clips-Englisch
	public int WelcomeEnglishAmount;
	public int JokeEnglishAmount;
	public int HappyEnglishAmount;
	public int AngryEnglishAmount;
	public int NeutralEnglishAmount;
	public int SadEnglishAmount;
	//Wait Timer
	public float MinimumWaitTime;
	public float MaximumWaitTime;
	//Current Mood
	public string EmoState;

	public AudioToTalk TalkScript;
	public TalkingControl TalkingRecorder;
	
	//Refernce the Morph Target
	public SkinnedMeshRenderer EmotionMorph;
	//Multiplicator for morph change
	public float MorphTimeMultiplicator;
	
	public bool talkEnglish;
	/// <summary>
	/// Chooses the starting mood, the greeting index and ChangeMood's longest pause; when true,
	/// Start leaves SliderReactions untouched.
	/// </summary>
	public bool isTitleScene;
	
	public UILabel LanguageFeedBack;
	
	/// <summary>
	/// Set true when a clip starts or is playing, and false when playback has ended or a
	/// PlayRandomVoice call begins; this class only writes it.
	/// </summary>
	public bool stopTalkingScript;
	
	public bool iAmPlayingRandom;
	
	/// <summary>
	/// Set once the greeting starts and never cleared here, so the greeting and ChangeMood run once
	/// per component instance.
	/// </summary>
	private bool hasGreeted;
	
	//Reference the Slider Script to get the emotions
	public SliderEmotions SliderReactions;
	
	private string micName = "Built-in Microphone";

	// Use this for initialization
	public void Start () 
	{
		TalkScript = GetComponent<AudioToTalk>();
		TalkingRecorder = GetComponent<TalkingControl>();
		SliderReactions = GetComponent<SliderEmotions>();
		//Get Language
		if (PlayerPrefs.GetString("Language") == "de")
		{
			talkEnglish = false;
			if(isTitleScene == false)
			{
				SliderReactions.TalkGerman = true;	
			}
		}
		else
		{
			if(isTitleScene == false)
			{
				SliderReactions.TalkGerman = false;	
			}
			talkEnglish = true;
			
		}
		if(isTitleScene == true)
		{
			EmoState = "Welcome";
		}
		else
		{
			EmoState = "Great";
		}
		//Deutsch
		WelcomeAmount = WelcomeVoice.Length;
		WelcomeEnglishAmount = WelcomeVoiceEnglish.Length;
		
		JokeAmount = JokeVoice.Length;
		JokeEnglishAmount = JokeVoiceEnglish.Length;
		
		HappyAmount = HappyVoice.Length;
		HappyEnglishAmount = HappyVoiceEnglish.Length;
		
		NeutralAmount = NeutralVoice.Length;
		NeutralEnglishAmount = NeutralVoiceEnglish.Length;
		
		AngryAmount = AngryVoice.Length;
		AngryEnglishAmount = AngryVoiceEnglish.Length;
		
		SadAmount = SadVoice.Length;
		SadEnglishAmount = SadVoiceEnglish.Length;
		
		
		
		// Starts true so the talking state counts as busy until ChangeMood clears it.
		stopTalkingScript = true;
	}
	
	public IEnumerator ChangeMood()
	{
		// Counted from when the greeting started, so a greeting longer than four seconds is still
		// playing when the mood turns Happy; PlayRandomVoice never interrupts it.
		yield return new WaitForSeconds(4);
		
		
		
		// Both branches set the same mood and minimum; only the longest pause differs, 14 s in the
		// title scene and 13 s elsewhere.
		if(isTitleScene == true)
		{
			EmoState = "Happy";
			MinimumWaitTime = 4;
			MaximumWaitTime = 14;
			StartCoroutine(DevelopmentRandomPlay());
		}
		else
		{
		EmoState = "Happy";
		MinimumWaitTime = 4;
		MaximumWaitTime = 13;
		StartCoroutine(DevelopmentRandomPlay());
		}
		
		stopTalkingScript = false;
	}
	

	// Update is called once per frame
	void Update () 
	{
		LanguageFeedBack.text = PlayerPrefs.GetString("Language");

		
		if(isTitleScene == true)
		{
			if(EmoState == "Welcome" && !hasGreeted)
			{
				// The greeting is only assigned when the source is idle or has no clip, so it
				// never cuts off a playing clip. It plays once, so only one ChangeMood starts.
				if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
				{
					if(talkEnglish == true)
					{
						CharacterAudio.GetComponent<AudioSource>().clip = WelcomeVoiceEnglish[0];
					}
					else
					{
						CharacterAudio.GetComponent<AudioSource>().clip = WelcomeVoice[0];
					}
					CharacterAudio.GetComponent<AudioSource>().Play();
					stopTalkingScript = true;
					StartCoroutine(ChangeMood());
					hasGreeted = true;
					
				}	
			}
		}
		else	
		{
			
			// Outside the title scene the greeting mood is "Great", which has no morph branch
			// below and no PlayRandomVoice case, so the face keeps its pose until ChangeMood sets
			// "Happy".
			if(EmoState == "Great" && !hasGreeted)
			{
				if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
				{
					if(talkEnglish == true)
					{
						CharacterAudio.GetComponent<AudioSource>().clip = WelcomeVoiceEnglish[1];
					}
					else
					{
						CharacterAudio.GetComponent<AudioSource>().clip = WelcomeVoice[1];
					}
					stopTalkingScript = true;
					CharacterAudio.GetComponent<AudioSource>().Play();
					StartCoroutine(ChangeMood());
					hasGreeted = true;
					
				}	
			}
		}
		
		
		
		
		// Each mood moves shapes 72 and 73 by MorphTimeMultiplicator times deltaTime per frame;
		// with a multiplier of 50 at 50 fps the step is 1, so Happy lifts shape 72 from 0 to 70 in
		// about 70 frames. The check comes before the step, so a weight can end up to one step
		// past its target.
		if(EmoState == "Neutral")
		{
			if(EmotionMorph.GetBlendShapeWeight(72) > 0)
			{
				EmotionMorph.SetBlendShapeWeight(72,EmotionMorph.GetBlendShapeWeight(72) - Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,100));		
			}
			if(EmotionMorph.GetBlendShapeWeight(73) > 0)
			{
				EmotionMorph.SetBlendShapeWeight(73,EmotionMorph.GetBlendShapeWeight(73) - Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,100));		
			}
		}
		// Happy caps its step at 70 instead of 100, and its target for shape 72 is 70, below the
		// 100 that Joke drives it to.
		if(EmoState == "Happy")
		{ 
			if(EmotionMorph.GetBlendShapeWeight(72) < 70)
			{
				EmotionMorph.SetBlendShapeWeight(72,EmotionMorph.GetBlendShapeWeight(72) + Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,70));		
			}
			if(EmotionMorph.GetBlendShapeWeight(73) > 0)
			{
				EmotionMorph.SetBlendShapeWeight(73,EmotionMorph.GetBlendShapeWeight(73) - Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,70));		
			}
		}
		if(EmoState == "Angry")
		{
			if(EmotionMorph.GetBlendShapeWeight(72) > 0)
			{
				EmotionMorph.SetBlendShapeWeight(72,EmotionMorph.GetBlendShapeWeight(72) - Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,100));		
			}
			if(EmotionMorph.GetBlendShapeWeight(73) < 100)
			{
				EmotionMorph.SetBlendShapeWeight(73,EmotionMorph.GetBlendShapeWeight(73) + Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,100));		
			}
		}
		if(EmoState == "Joke")
		{
			if(EmotionMorph.GetBlendShapeWeight(72) < 100)
			{
				EmotionMorph.SetBlendShapeWeight(72,EmotionMorph.GetBlendShapeWeight(72) + Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,100));		
			}
			if(EmotionMorph.GetBlendShapeWeight(73) > 0)
			{
				EmotionMorph.SetBlendShapeWeight(73,EmotionMorph.GetBlendShapeWeight(73) - Mathf.Clamp(MorphTimeMultiplicator * Time.deltaTime,0,100));		
			}
		}
		//Disable Tracking SoftwareScript if audio is playing
		if(CharacterAudio.GetComponent<AudioSource>().isPlaying == true)
		{
			// This branch runs every frame a clip plays, and each frame starts another wait of
			// clip length plus 2 seconds; a 3 s clip schedules a check 5 s after each of those
			// frames.
			stopTalkingScript = true;
			TalkingRecorder.enabled = false;
			TalkScript.canLisenAndTalk = false;
			TalkScript.canRandomTalk = false;
			var soundLength = CharacterAudio.GetComponent<AudioSource>().clip.length;
			StartCoroutine(WaitTillFinishClipIsPlaying(soundLength));
		}
		else
		{
			// When the source is idle, each frame schedules a check 2.2 s later that re-enables
			// the components only if the source is still idle.
			StartCoroutine(WaitTillFinishClipIsPlaying(0.2f));	
			
		}

	}
	
	public void PlayRandomVoice(string Type)
	{
		// Language is read again on each call, so a changed preference applies without a restart.
		// Only Joke, Happy, Neutral, Angry and Sad play anything. A busy source is never interrupted,
		// and stopTalkingScript only goes back to true when a clip starts.
		stopTalkingScript = false;
		if (PlayerPrefs.GetString("Language") == "de")
		{
			talkEnglish = false;
		}
		else
		{
			talkEnglish = true;
		}
		if(talkEnglish == false)
		{
			if(Type == "Joke")
			{
				// Random.Range with int bounds excludes the upper bound: with 5 clips (amount 5)
				// indexes 0 to 4 are drawn. With one clip (amount 1) it returns 0.
				var clipIndex = Random.Range(0,JokeAmount);
				if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
				{
					CharacterAudio.GetComponent<AudioSource>().clip = JokeVoice[clipIndex];
					CharacterAudio.GetComponent<AudioSource>().Play();
					stopTalkingScript = true;
				}
			}
			if(Type == "Happy")
			{
				var clipIndex = Random.Range(0,HappyAmount);
				if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
				{
					CharacterAudio.GetComponent<AudioSource>().clip = HappyVoice[clipIndex];
					CharacterAudio.GetComponent<AudioSource>().Play();
					stopTalkingScript = true;
				}
			}
			if(Type == "Neutral")
			{
				var clipIndex = Random.Range(0,NeutralAmount);
				if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
				{
					CharacterAudio.GetComponent<AudioSource>().clip = NeutralVoice[clipIndex];
					CharacterAudio.GetComponent<AudioSource>().Play();
					stopTalkingScript = true;
				}
			}
			if(Type == "Angry")
			{
				var clipIndex = Random.Range(0,AngryAmount);
				if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
				{
					CharacterAudio.GetComponent<AudioSource>().clip = AngryVoice[clipIndex];
					CharacterAudio.GetComponent<AudioSource>().Play();
					stopTalkingScript = true;
				}
			}
			if(Type == "Sad")
			{
				var clipIndex = Random.Range(0,SadAmount);
				if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
				{
					CharacterAudio.GetComponent<AudioSource>().clip = SadVoice[clipIndex];
					CharacterAudio.GetComponent<AudioSource>().Play();
					stopTalkingScript = true;
				}
			}
		}
		else
		{
			{
				if(Type == "Joke")
				{
					var clipIndex = Random.Range(0,JokeEnglishAmount);
					if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
					{
						CharacterAudio.GetComponent<AudioSource>().clip = JokeVoiceEnglish[clipIndex];
						CharacterAudio.GetComponent<AudioSource>().Play();
						stopTalkingScript = true;
					}
				}
				if(Type == "Happy")
				{
					var clipIndex = Random.Range(0,HappyEnglishAmount);
					if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
					{
						CharacterAudio.GetComponent<AudioSource>().clip = HappyVoiceEnglish[clipIndex];
						CharacterAudio.GetComponent<AudioSource>().Play();
						stopTalkingScript = true;
					}
				}
				if(Type == "Neutral")
				{
					var clipIndex = Random.Range(0,NeutralEnglishAmount);
					if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
					{
						CharacterAudio.GetComponent<AudioSource>().clip = NeutralVoiceEnglish[clipIndex];
						CharacterAudio.GetComponent<AudioSource>().Play();
						stopTalkingScript = true;
					}
				}
				if(Type == "Angry")
				{
					var clipIndex = Random.Range(0,AngryEnglishAmount);
					if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
					{
						CharacterAudio.GetComponent<AudioSource>().clip = AngryVoiceEnglish[clipIndex];
						CharacterAudio.GetComponent<AudioSource>().Play();
						stopTalkingScript = true;
					}
				}
				if(Type == "Sad")
				{
					var clipIndex = Random.Range(0,SadEnglishAmount);
					if(CharacterAudio.GetComponent<AudioSource>().clip == null || CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
					{
						CharacterAudio.GetComponent<AudioSource>().clip = SadVoiceEnglish[clipIndex];
						CharacterAudio.GetComponent<AudioSource>().Play();
						stopTalkingScript = true;
					}
				}
			}
			
		}
		
		
	}
	
	
	/// <summary>
	/// Each cycle waits, plays the current mood, waits again and starts a fresh copy of itself, so
	/// successive PlayRandomVoice calls are two pauses apart: with 4 and 14 that is 8 to 28
	/// seconds.
	/// </summary>
	public IEnumerator DevelopmentRandomPlay()
	{
		yield return new WaitForSeconds(Random.Range(MinimumWaitTime, MaximumWaitTime));
		PlayRandomVoice(EmoState);
		yield return new WaitForSeconds(Random.Range(MinimumWaitTime, MaximumWaitTime));
		StartCoroutine(DevelopmentRandomPlay());

	}
	
	public IEnumerator WaitTillFinishClipIsPlaying(float soundLength)
	{
		// Measured from when this coroutine started; if the source is playing again at that
		// moment, nothing is re-enabled, and a later check has to do it.
		yield return new WaitForSeconds(soundLength+2);
		if(CharacterAudio.GetComponent<AudioSource>().isPlaying == false)
		{
			TalkScript.canLisenAndTalk = true;
			TalkScript.canRandomTalk = true;
			TalkingRecorder.enabled = true;
			stopTalkingScript = false;
		}
	}
	
}
