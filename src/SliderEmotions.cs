/*
 * Plays a one-time voiced reaction when any of thirteen UI sliders is pushed past 0.7, and sets a
 * mood string on a RandomTalkSound component. Start launches Activate, which waits one second
 * before enabling reactions, so slider positions during that first second trigger nothing. Each
 * frame, Update copies every slider value into SliderValue and then checks slots 0 to 12 in order.
 * Each slot above the threshold sets EmoState. If the voice source is idle and that slot has not
 * spoken yet, Update picks the German or English clip with the same index, plays it and marks the
 * slot as said.
 */
using UnityEngine;
using System.Collections;

public class SliderEmotions : MonoBehaviour 
{
	
	public AudioSource CharacterVoice;
	public RandomTalkSound RandomTalkControler;
	/// <summary>
	/// Indexed in parallel with SliderToReact, so clip i answers slider i; Update reads indices 0
	/// to 12, so it needs at least 13 entries.
	/// </summary>
	public AudioClip[] SliderReactionSounds;
	/// <summary>
	/// English counterpart of SliderReactionSounds, with the same index layout and the same minimum
	/// of 13 entries.
	/// </summary>
	public AudioClip[] SliderReactionSoundsEnglish;
	public UISlider[] SliderToReact;
	/// <summary>
	/// One flag per slot, set after its clip starts; nothing in this class clears it, so each
	/// reaction plays at most once per component lifetime.
	/// </summary>
	public bool[] hasSayThisReaction;
	/// <summary>
	/// Holds the index of the last slot in the current frame whose slider passed the threshold; it
	/// is only written inside the threshold blocks.
	/// </summary>
	public int currentRectionTodo;
	/// <summary>
	/// Mirror of the slider values, refreshed at the start of every Update; it must hold at least
	/// 13 elements.
	/// </summary>
	public float[] SliderValue;
	/// <summary>
	/// Stays false until Activate's one-second wait ends; while false, Update still mirrors the
	/// sliders but triggers no reactions.
	/// </summary>
	public bool isActive;
	/// <summary>
	/// When true, clips come from SliderReactionSounds; otherwise they come from
	/// SliderReactionSoundsEnglish.
	/// </summary>
	public bool TalkGerman;

	void Start()
	{
		StartCoroutine(Activate());
	}

	/// <summary>
	/// Public coroutine that sets isActive after one second of scaled game time; Start runs it
	/// once.
	/// </summary>
	public IEnumerator Activate()
	{
		yield return new WaitForSeconds(1.0f);

		isActive = true;
	}

	void Update()
	{
		// Copying happens before the isActive check, so SliderValue tracks the sliders even during
		// the startup delay; any array shorter than 13 throws an IndexOutOfRangeException here
		// every frame.
		SliderValue[0] = SliderToReact[0].sliderValue;
		SliderValue[1] = SliderToReact[1].sliderValue;
		SliderValue[2] = SliderToReact[2].sliderValue;
		SliderValue[3] = SliderToReact[3].sliderValue;
		SliderValue[4] = SliderToReact[4].sliderValue;
		SliderValue[5] = SliderToReact[5].sliderValue;
		SliderValue[6] = SliderToReact[6].sliderValue;
		SliderValue[7] = SliderToReact[7].sliderValue;
		SliderValue[8] = SliderToReact[8].sliderValue;
		SliderValue[9] = SliderToReact[9].sliderValue;
		SliderValue[10] = SliderToReact[10].sliderValue;
		SliderValue[11] = SliderToReact[11].sliderValue;
		SliderValue[12] = SliderToReact[12].sliderValue;

		if(isActive == true)
		{
			// The comparison is strict, so a value of exactly 0.7 does not trigger. The blocks are
			// independent ifs, so when several sliders are high in one frame, each block writes
			// EmoState and the highest index wins. For example, sliders 2 (Sad) and 11 (Happy)
			// both at 0.8 leave EmoState as "Happy".
			if(SliderValue[0] > 0.7f)
			{
				currentRectionTodo = 0;
			
				// Written every frame while the slider stays high, even after this slot's clip has
				// already played.
				RandomTalkControler.EmoState = "Neutral";
				
				// The idle check keeps a reaction from cutting off speech in progress. If the
				// voice is busy, the slot stays unmarked and is retried on later frames while its
				// slider remains above 0.7. GetComponent fetches the first AudioSource on
				// CharacterVoice's GameObject, which may differ from CharacterVoice if that object
				// has several.
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{

						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					// Marking happens only after Play, so a slot that never got an idle voice can
					// still fire later.
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			// Slots 0, 1, 10 and 12 map to Neutral; slots 2, 4 and 6 map to Sad; slots 3, 5, 7, 8
			// and 9 map to Angry; slot 11 maps to Happy.
			if(SliderValue[1] > 0.7f)
			{
				currentRectionTodo = 1;
			
				RandomTalkControler.EmoState = "Neutral";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{

						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			// Same pattern as slot 0, with the Sad mood.
			if(SliderValue[2] > 0.7f)
			{
				currentRectionTodo = 2;
			
				RandomTalkControler.EmoState = "Sad";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			// Same pattern, with the Angry mood.
			if(SliderValue[3] > 0.7f)
			{
				currentRectionTodo = 3;
			
				RandomTalkControler.EmoState = "Angry";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			if(SliderValue[4] > 0.7f)
			{
				currentRectionTodo = 4;
			
				RandomTalkControler.EmoState = "Sad";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			if(SliderValue[5] > 0.7f)
			{
				currentRectionTodo = 5;
			
				RandomTalkControler.EmoState = "Angry";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			// Slot 6 repeats the Sad mood used by slots 2 and 4.
			if(SliderValue[6] > 0.7f)
			{
				currentRectionTodo = 6;
			
				RandomTalkControler.EmoState = "Sad";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			if(SliderValue[7] > 0.7f)
			{
				currentRectionTodo = 7;
			
				RandomTalkControler.EmoState = "Angry";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			if(SliderValue[8] > 0.7f)
			{
				currentRectionTodo = 8;
			
				RandomTalkControler.EmoState = "Angry";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			// Slot 9 is the last of the consecutive Angry slots 7 to 9.
			if(SliderValue[9] > 0.7f)
			{
				currentRectionTodo = 9;
			
				RandomTalkControler.EmoState = "Angry";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			if(SliderValue[10] > 0.7f)
			{
				currentRectionTodo = 10;
			
				RandomTalkControler.EmoState = "Neutral";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			// Slot 11 is the only Happy mood, so it overrides any lower slot that is also above
			// the threshold in the same frame.
			if(SliderValue[11] > 0.7f)
			{
				currentRectionTodo = 11;
			
				RandomTalkControler.EmoState = "Happy";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}
			
			// Slot 12 is checked last, so when its slider is high it always leaves EmoState as
			// "Neutral" for that frame.
			if(SliderValue[12] > 0.7f)
			{
				currentRectionTodo = 12;
			
				RandomTalkControler.EmoState = "Neutral";
				
				if(CharacterVoice.GetComponent <AudioSource>().isPlaying == false && hasSayThisReaction[currentRectionTodo] == false)
				{
					if (TalkGerman == true)
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSounds[currentRectionTodo];
					}
					else
					{
						
						CharacterVoice.GetComponent<AudioSource>().clip = SliderReactionSoundsEnglish[currentRectionTodo];
					}
					CharacterVoice.GetComponent<AudioSource>().Play ();
					
					hasSayThisReaction[currentRectionTodo] = true;
				}
			}

		}
	}
}
