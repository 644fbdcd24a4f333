/*
 * Builds the title scene by hand on the engine stubs and runs it as a console program. Engine
 * state, the random seed and the room's sound are set first. Then the scene objects are created
 * and wired to one character, which carries the voice source, the AudioToTalk flags,
 * TalkingControl and RandomTalkSound. The loop then calls Engine.Frame until Time.time reaches 30,
 * and after each frame prints only what changed: body colour, mood, the character's clip or a
 * playback.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the host's part for the title scene. It builds the talking character as the
/// scene holds it, with blank placeholder textures and silent placeholder clips; the room is
/// silent, then a synthesized voice speaks for a few seconds, then it is silent again. It runs
/// 30 s of game time and prints what happens. The optional argument picks the language (de or en).
/// </summary>
public static class Program
{
	/// <summary>
	/// Voice lays out the room at this rate, so sample n lies at n / 22050 s. The Microphone stub
	/// reads Engine.RoomSamples at the rate given to Microphone.Start, so the room's timing only
	/// holds if the recording uses this same rate.
	/// </summary>
	const int MicRate = 22050;

	public static void Main(string[] args)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		if (args.Length > 0) PlayerPrefs.SetString("Language", args[0]);
		// Voice(8, 3) gives (8 + 3 + 1) × 22050 = 264600 samples. The sound runs from sample
		// 176400 to 242550, with silence around it; past the array's end the microphone stub reads
		// 0.
		Engine.RoomSamples = Voice(8, 3);

		SkinnedMeshRenderer characterMesh = Renderer<SkinnedMeshRenderer>("Character");
		TitleRandomizer title = new GameObject("TitleRandomizer").AddComponent<TitleRandomizer>();
		title.CharacterMorpher = characterMesh;
		title.FaceTextureControl = Switcher("Face");
		title.EyeTextureControl = Switcher("Eyes");
		// SetTextureColor goes on the MeshRenderer's own object because RandomizeTextureColor
		// tints the renderer it finds there; the loop below watches that same material.
		title.TextureColorControl = Renderer<MeshRenderer>("Body").gameObject.AddComponent<SetTextureColor>();
		title.StripeRandomizer = new GameObject("Stripes").AddComponent<StartScreenStripeRandomizer>();
		title.StripeRandomizer.Stripes = new Renderer[] { Renderer<MeshRenderer>("Stripe1"), Renderer<MeshRenderer>("Stripe2"), Renderer<MeshRenderer>("Stripe3") };
		title.MinimumRandomWaitTime = 2;
		title.MaximumRandomWaitTime = 5;

		GameObject character = characterMesh.gameObject;
		AudioSource voice = character.AddComponent<AudioSource>();
		AudioToTalk flags = character.AddComponent<AudioToTalk>();
		TalkingControl talkBack = character.AddComponent<TalkingControl>();
		talkBack.CharacterAudio = voice;
		talkBack.TalkScript = flags;
		talkBack.myOwnAudioSource = new GameObject("Microphone").AddComponent<AudioSource>();
		talkBack.voxOutput = new GameObject("VoxOutput").AddComponent<AudioSource>();
		RandomTalkSound talk = character.AddComponent<RandomTalkSound>();
		talk.CharacterAudio = voice;
		talk.EmotionMorph = characterMesh;
		talk.MorphTimeMultiplicator = 50;
		talk.isTitleScene = true;
		talk.LanguageFeedBack = new GameObject("LanguageLabel").AddComponent<UILabel>();
		talk.WelcomeVoice = Clips("willkommen", 4.5f);
		talk.WelcomeVoiceEnglish = Clips("welcome", 4.5f);
		talk.JokeVoice = Clips("witz", 1.5f);
		talk.JokeVoiceEnglish = Clips("joke", 1.5f);
		talk.HappyVoice = Clips("froh", 1.5f);
		talk.HappyVoiceEnglish = Clips("happy", 1.5f);
		talk.AngryVoice = Clips("wuetend", 1.5f);
		talk.AngryVoiceEnglish = Clips("angry", 1.5f);
		talk.NeutralVoice = Clips("neutral-de", 1.5f);
		talk.NeutralVoiceEnglish = Clips("neutral", 1.5f);
		talk.SadVoice = Clips("traurig", 1.5f);
		talk.SadVoiceEnglish = Clips("sad", 1.5f);

		Material body = title.TextureColorControl.GetComponent<Renderer>().material;
		Color bodyColor = body.color;
		string mood = null;
		bool speaking = false, playingBack = false;
		int passes = 0;
		Console.WriteLine("Title scene, language label: \"" + PlayerPrefs.GetString("Language") + "\"; the room speaks from 8 s to 11 s.");
		while (Time.time < 30)
		{
			Engine.Frame();
			string at = Time.time.ToString("00.00") + " s  ";
			if (body.color != bodyColor)
			{
				bodyColor = body.color;
				Console.WriteLine(at + "randomize pass " + ++passes + ": face texture " + title.FaceTextureControl.TextureIndicator
					+ ", eye texture " + title.EyeTextureControl.TextureIndicator + ", smile shape 72 at " + characterMesh.GetBlendShapeWeight(72).ToString("F0"));
			}
			if (talk.EmoState != mood)
				Console.WriteLine(at + "mood: " + (mood = talk.EmoState));
			// The comparison updates speaking on every change, but the assignment yields true only
			// when playing starts, so only the start of each clip is printed; the playback check
			// below works the same way.
			if (voice.isPlaying != speaking && (speaking = voice.isPlaying))
				Console.WriteLine(at + "character says \"" + voice.clip.name + "\" (" + voice.clip.length + " s)");
			if (talkBack.voxOutput.isPlaying != playingBack && (playingBack = talkBack.voxOutput.isPlaying))
				Console.WriteLine(at + "plays the recording back: " + talkBack.voxOutput.clip.length.ToString("F2") + " s at pitch " + talkBack.voxOutput.pitch);
		}
	}

	static T Renderer<T>(string name) where T : Renderer, new()
	{
		T r = new GameObject(name).AddComponent<T>();
		r.sharedMaterial = new Material();
		return r;
	}

	static FaceTextureSwitcher Switcher(string name)
	{
		FaceTextureSwitcher s = Renderer<MeshRenderer>(name).gameObject.AddComponent<FaceTextureSwitcher>();
		// Four 2×2 textures, so TextureIndicator must stay in 0 to 3 or SwitchTexture indexes past
		// the array.
		s.FaceTextures = Enumerable.Range(0, 4).Select(i => new Texture2D(2, 2)).ToArray();
		return s;
	}

	static AudioClip[] Clips(string name, float seconds)
	{
		// Each clip holds seconds × 22050 samples at 22050 Hz, so its length comes back as
		// seconds, e.g. 4.5 × 22050 = 99225 samples.
		return Enumerable.Range(1, 3).Select(i => AudioClip.Create(name + "-" + i, (int)(seconds * 22050), 1, 22050, false, false)).ToArray();
	}

	/// <summary>Syllables of a vowel at 140 Hz, four a second, from start for the given seconds.</summary>
	static float[] Voice(float start, float seconds)
	{
		float[] room = new float[(int)((start + seconds + 1) * MicRate)];
		for (int n = (int)(start * MicRate); n < (int)((start + seconds) * MicRate); n++)
		{
			// Syllables repeat every 0.25 s of absolute time, and since 8 is a multiple of 0.25
			// the first begins at start. Sound fills the first 0.2 s of each syllable, with 10 ms
			// ramps at both ends: 0.005 s in, the envelope is 0.5.
			double t = (double)n / MicRate, inSyllable = t % 0.25;
			if (inSyllable > 0.2) continue;
			double envelope = Math.Min(1, Math.Min(inSyllable, 0.2 - inSyllable) / 0.01);
			double w = 2 * Math.PI * 140 * t;
			// A 140 Hz tone with its second and third harmonics; the weights sum to 1.15, which
			// bounds the peaks.
			room[n] = (float)(envelope * (0.6 * Math.Sin(w) + 0.35 * Math.Sin(2 * w) + 0.2 * Math.Sin(3 * w)));
		}
		return room;
	}
}
