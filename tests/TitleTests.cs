/*
 * Checks the title-screen and character scripts by building their objects through the Scene
 * helpers, advancing time with Engine.Frame and Engine.Run, and then asserting on clips,
 * blend-shape weights, colours and flags. Scene's constructor resets the engine and seeds Random
 * with 7 before each test, so the random waits and picks follow one fixed sequence. MakeCharacter
 * wires RandomTalkSound, TalkingControl and AudioToTalk onto one object. Tests that wait for a
 * change loop frame by frame, with a time cap so a missing change ends the loop and fails an
 * assertion.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Scene
{
	/// <summary>The title character as the scene joins it: voice, listening flags, talk back and random talk on one object.</summary>
	class Character
	{
		public GameObject gameObject;
		public RandomTalkSound talk;
		public TalkingControl control;
		public AudioToTalk flags;
		/// <summary>
		/// voice is the speaking source that TalkingControl and RandomTalkSound share; the
		/// talk-back test expects mic to hold each recording and vox to play it back.
		/// </summary>
		public AudioSource voice, mic, vox;
		public SkinnedMeshRenderer morph;
		public UILabel label;
	}

	/// <summary>
	/// Each mood gets two clips, named with the suffixes 0 and 1, so a random pick has a real
	/// choice; Clip makes each one mono at 8000 Hz.
	/// </summary>
	static AudioClip[] Clips(string name, float seconds)
	{
		return new[] { Clip(name + "0", seconds), Clip(name + "1", seconds) };
	}

	/// <summary>
	/// greeting is the welcome clip's length in seconds. The tests use 4.5 so the greeting is still
	/// playing when the mood changes, and 1.2 so it has ended. Both language sets are filled so a
	/// test can tell which one was chosen.
	/// </summary>
	static Character MakeCharacter(bool titleScene, float greeting)
	{
		Character c = new Character { gameObject = Make("Character") };
		c.morph = c.gameObject.AddComponent<SkinnedMeshRenderer>();
		c.voice = c.gameObject.AddComponent<AudioSource>();
		c.flags = c.gameObject.AddComponent<AudioToTalk>();
		c.mic = Make<AudioSource>("Mic");
		c.vox = Make<AudioSource>("Vox");
		c.label = Make<UILabel>("LanguageLabel");
		c.control = c.gameObject.AddComponent<TalkingControl>();
		c.control.CharacterAudio = c.voice;
		c.control.myOwnAudioSource = c.mic;
		c.control.voxOutput = c.vox;
		c.control.TalkScript = c.flags;
		c.talk = c.gameObject.AddComponent<RandomTalkSound>();
		c.talk.CharacterAudio = c.voice;
		c.talk.EmotionMorph = c.morph;
		c.talk.MorphTimeMultiplicator = 50;
		c.talk.isTitleScene = titleScene;
		c.talk.LanguageFeedBack = c.label;
		c.talk.WelcomeVoice = Clips("Willkommen", greeting);
		c.talk.WelcomeVoiceEnglish = Clips("Welcome", greeting);
		c.talk.JokeVoice = Clips("Witz", 1);
		c.talk.JokeVoiceEnglish = Clips("Joke", 1);
		c.talk.HappyVoice = Clips("Froh", 1);
		c.talk.HappyVoiceEnglish = Clips("Happy", 1);
		c.talk.AngryVoice = Clips("Wut", 1);
		c.talk.AngryVoiceEnglish = Clips("Angry", 1);
		c.talk.NeutralVoice = Clips("Neutral", 1);
		// Both neutral sets use the same base name, so their clips can only be told apart by
		// reference, not by name.
		c.talk.NeutralVoiceEnglish = Clips("Neutral", 1);
		c.talk.SadVoice = Clips("Traurig", 1);
		c.talk.SadVoiceEnglish = Clips("Sad", 1);
		return c;
	}

	/// <summary>
	/// The four 2x2 textures are distinct objects, so the test can check by reference that the
	/// applied texture came from this array.
	/// </summary>
	static FaceTextureSwitcher Switcher(string name)
	{
		FaceTextureSwitcher s = Make<MeshRenderer>(name).gameObject.AddComponent<FaceTextureSwitcher>();
		s.FaceTextures = Enumerable.Range(0, 4).Select(i => new Texture2D(2, 2)).ToArray();
		return s;
	}

	/// <summary>
	/// The waits run from 1 to 2 s. At 0.9 s nothing has changed yet, and by 2.1 s the first pass
	/// must have happened.
	/// </summary>
	[Fact]
	public void TitleScreenReshapesRetexturesAndRecoloursTheCharacterAfterEachRandomWait()
	{
		SkinnedMeshRenderer character = Make<SkinnedMeshRenderer>("Character");
		FaceTextureSwitcher face = Switcher("Face"), eyes = Switcher("Eyes");
		SetTextureColor tint = Make<MeshRenderer>("Body").gameObject.AddComponent<SetTextureColor>();
		StartScreenStripeRandomizer stripes = Make<StartScreenStripeRandomizer>("Stripes");
		stripes.Stripes = new Renderer[] { Make<MeshRenderer>("Stripe1"), Make<MeshRenderer>("Stripe2"), Make<MeshRenderer>("Stripe3") };
		TitleRandomizer title = Make<TitleRandomizer>("Title");
		title.CharacterMorpher = character;
		title.FaceTextureControl = face;
		title.EyeTextureControl = eyes;
		title.TextureColorControl = tint;
		title.StripeRandomizer = stripes;
		title.MinimumRandomWaitTime = 1;
		title.MaximumRandomWaitTime = 2;
		Material body = tint.GetComponent<Renderer>().material;

		Engine.Run(0.9f);
		Assert.Equal(Color.white, body.color);
		Assert.Null(face.GetComponent<Renderer>().material.mainTexture);
		// All 78 blend shapes start at weight 0 before the first pass.
		Assert.All(Enumerable.Range(0, 78), i => Assert.Equal(0, character.GetBlendShapeWeight(i)));

		while (body.color == Color.white && Time.time < 2.1f) Engine.Frame();
		Assert.Contains(face.GetComponent<Renderer>().material.mainTexture, face.FaceTextures);
		Assert.Contains(eyes.GetComponent<Renderer>().material.mainTexture, eyes.FaceTextures);
		Assert.All(stripes.Stripes, s => Assert.NotEqual(Color.white, s.material.color));
		float[] weights = Enumerable.Range(0, 78).Select(i => character.GetBlendShapeWeight(i)).ToArray();
		// A pass keeps every weight between 0 and 69 and makes at least 25 of them nonzero, while
		// shapes 14, 71 and 74 stay at 0.
		Assert.All(weights, w => Assert.InRange(w, 0, 69));
		Assert.True(weights.Count(w => w > 0) >= 25);
		Assert.Equal(0, weights[14] + weights[71] + weights[74]);

		int passes = 0;
		// A pass counts only when the body colour differs from the last one seen. From about 2 s
		// to 12 s, waits of 1 to 2 s give between 10/2 = 5 and 10/1 = 10 passes.
		for (Color last = body.color; Time.time < 12; Engine.Frame())
			if (body.color != last) { passes++; last = body.color; }
		Assert.InRange(passes, 5, 10);
	}

	[Fact]
	public void CharacterGreetsTurnsHappyAndTalksAtRandomPausingItsListeningWhileItSpeaks()
	{
		// With no language set, the first frame is expected to play English welcome clip 0 and
		// leave the label empty. Listening and random talk are all off while the greeting plays.
		Character c = MakeCharacter(true, 4.5f);
		Engine.Frame();
		Assert.Same(c.talk.WelcomeVoiceEnglish[0], c.voice.clip);
		Assert.True(c.voice.isPlaying);
		Assert.Equal("", c.label.text);
		Assert.False(c.control.enabled || c.flags.canLisenAndTalk || c.flags.canRandomTalk);

		// The mood stays Welcome at about 3.9 s and turns Happy by about 4.1 s. Listening then
		// resumes between 6.4 and 6.7 s, with shape 72 near 70 and shape 73 at 0.
		Engine.Run(3.9f);
		Assert.Equal("Welcome", c.talk.EmoState);
		Engine.Run(0.2f);
		Assert.Equal("Happy", c.talk.EmoState);
		while (!c.flags.canLisenAndTalk) Engine.Frame();
		Assert.InRange(Time.time, 6.4f, 6.7f);
		Assert.True(c.control.enabled && c.flags.canRandomTalk);
		Assert.InRange(c.morph.GetBlendShapeWeight(72), 69, 71);
		Assert.Equal(0, c.morph.GetBlendShapeWeight(73));

		while (!c.voice.isPlaying && Time.time < 19) Engine.Frame();
		Assert.Contains(c.voice.clip, c.talk.HappyVoiceEnglish);
		Engine.Frame();
		Assert.False(c.control.enabled || c.flags.canLisenAndTalk || c.flags.canRandomTalk);
	}

	/// <summary>
	/// A 1.2 s greeting ends well before the mood change at about 3.9 s, and nothing replays it.
	/// </summary>
	[Fact]
	public void AGreetingShorterThanTheMoodChangePlaysOnce()
	{
		Character c = MakeCharacter(true, 1.2f);
		Engine.Run(3.9f);
		Assert.Equal("Welcome", c.talk.EmoState);
		Assert.False(c.voice.isPlaying);
	}

	[Fact]
	public void EveryClipOfAMoodCanPlayAndTheSadMoodSpeaksInEitherLanguage()
	{
		Character c = MakeCharacter(true, 4.5f);
		Engine.Frame();
		var played = new System.Collections.Generic.HashSet<AudioClip>();
		// Each of the 30 calls starts from a stopped voice, so no call meets a clip that is
		// already playing. The two sets are compared after sorting by name.
		for (int i = 0; i < 30; i++)
		{
			c.voice.Stop();
			c.talk.PlayRandomVoice("Happy");
			played.Add(c.voice.clip);
		}
		Assert.Equal(c.talk.HappyVoiceEnglish.OrderBy(a => a.name), played.OrderBy(a => a.name));

		c.voice.Stop();
		c.talk.PlayRandomVoice("Sad");
		Assert.Contains(c.voice.clip, c.talk.SadVoiceEnglish);
		Assert.True(c.voice.isPlaying);
		// After the language key is set to "de", the same call picks from the German sad clips.
		PlayerPrefs.SetString("Language", "de");
		c.voice.Stop();
		c.talk.PlayRandomVoice("Sad");
		Assert.Contains(c.voice.clip, c.talk.SadVoice);
	}

	[Fact]
	public void TalkBackRecordsTheLoudStretchAndPlaysItWithItsLeadInAtThePitch()
	{
		const int rate = 22050;
		Engine.RoomSamples = new float[rate * 20];
		for (int n = (int)(7.8 * rate); n < (int)(8.1 * rate); n++)
			Engine.RoomSamples[n] = 0.5f * (float)Math.Sin(2 * Math.PI * 440 * n / rate);
		Character c = MakeCharacter(true, 4.5f);
		Engine.Frame();
		AudioClip firstMic = c.mic.clip;

		while (!c.vox.isPlaying && Time.time < 11) Engine.Frame();
		Assert.InRange(Time.time, 9.1f, 9.3f);
		Assert.Equal(1.5f, c.vox.pitch);
		AudioClip played = c.vox.clip;
		Assert.InRange(played.length, 2.2f, 2.45f);
		float[] data = new float[played.samples];
		played.GetData(data, 0);
		Assert.All(data.Take(20000), s => Assert.Equal(0, s));
		Assert.True(data.Skip(rate + 100).Take(4000).Average(s => s * s) > 0.1f);

		// The mic gets a new clip within 0.1 s after a span of the clip's length has passed since
		// playback began.
		float playedAt = Time.time;
		while (c.mic.clip == firstMic && Time.time < 13) Engine.Frame();
		Assert.InRange(Time.time, playedAt + played.length, playedAt + played.length + 0.1f);
		Assert.NotSame(firstMic, c.mic.clip);
	}

	[Fact]
	public void SliderAboveSevenTenthsSetsItsMoodAndSpeaksItsReactionOnceNeverOverTheVoice()
	{
		// German is set and isTitleScene is false. Slider 3 at 0.8 is the one above the 0.7
		// threshold.
		PlayerPrefs.SetString("Language", "de");
		Character c = MakeCharacter(false, 1.2f);
		SliderEmotions s = c.gameObject.AddComponent<SliderEmotions>();
		s.CharacterVoice = c.voice;
		s.RandomTalkControler = c.talk;
		s.SliderReactionSounds = Enumerable.Range(0, 13).Select(i => Clip("Reaktion" + i, 1)).ToArray();
		s.SliderReactionSoundsEnglish = Enumerable.Range(0, 13).Select(i => Clip("Reaction" + i, 1)).ToArray();
		s.SliderToReact = Enumerable.Range(0, 13).Select(i => Make<UISlider>("Slider" + i)).ToArray();
		s.hasSayThisReaction = new bool[13];
		s.SliderValue = new float[13];
		s.SliderToReact[3].sliderValue = 0.8f;

		Engine.Frame();
		Assert.Same(c.talk.WelcomeVoice[1], c.voice.clip);
		Assert.Equal("de", c.label.text);
		// At about 0.85 s the mood is Great. At about 1.05 s it is Angry, while the 1.2 s greeting
		// is still playing, and once the greeting ends reaction 3 plays.
		Engine.Run(0.85f);
		Assert.Equal("Great", c.talk.EmoState);
		Engine.Run(0.2f);
		Assert.Equal("Angry", c.talk.EmoState);
		Assert.Same(c.talk.WelcomeVoice[1], c.voice.clip);
		Engine.Run(0.2f);
		Assert.Same(s.SliderReactionSounds[3], c.voice.clip);

		// Raising slider 11 sets the mood to Happy at once. Its reaction waits until reaction 3
		// has finished, plays, and then does not repeat.
		s.SliderToReact[11].sliderValue = 0.8f;
		Engine.Run(0.2f);
		Assert.Equal("Happy", c.talk.EmoState);
		Assert.Same(s.SliderReactionSounds[3], c.voice.clip);
		Engine.Run(0.9f);
		Assert.Same(s.SliderReactionSounds[11], c.voice.clip);
		Engine.Run(1.2f);
		Assert.False(c.voice.isPlaying);
		Assert.Same(s.SliderReactionSounds[11], c.voice.clip);
	}

	[Fact]
	public void VoicePresetsToggleAloneAndSetTheirPitchFiltersAndReverb()
	{
		GameObject voice = Make("Voice");
		// The morpher gets no reference to this object, so the tag is what links them.
		voice.tag = "PlayerMorph";
		AudioSource source = voice.AddComponent<AudioSource>();
		AudioReverbZone reverb = voice.AddComponent<AudioReverbZone>();
		AudioDistortionFilter distortion = voice.AddComponent<AudioDistortionFilter>();
		AudioEchoFilter echo = voice.AddComponent<AudioEchoFilter>();
		AudioChorusFilter chorus = voice.AddComponent<AudioChorusFilter>();
		VoiceMorpher morpher = Make<VoiceMorpher>("Morpher");
		Engine.Frame();
		Assert.False(distortion.enabled || echo.enabled || chorus.enabled);

		// Each row holds a preset's switch, its expected pitch, whether echo is on, its reverb
		// preset and its distortion level.
		var presets = new (Action on, float pitch, bool echo, AudioReverbPreset reverb, float distortion)[]
		{
			(morpher.RobotOn, 0.7f, true, AudioReverbPreset.Plain, 0.97f),
			(morpher.GangsterOn, 0.4f, false, AudioReverbPreset.Drugged, 0.5f),
			(morpher.MickeyOn, 2, false, AudioReverbPreset.Psychotic, 0.5f),
			(morpher.DevilOn, 0.16f, true, AudioReverbPreset.Dizzy, 0.6f),
			(morpher.CrazyOn, 1.2f, false, AudioReverbPreset.Psychotic, 0.4f),
		};
		foreach (var preset in presets)
		{
			preset.on();
			Engine.Frame();
			// Turning on any preset leaves exactly one of the five flags set and the distortion
			// filter enabled.
			Assert.Equal(1, new[] { morpher.Robot, morpher.Gangster, morpher.Mickey, morpher.Devil, morpher.Crazy }.Count(b => b));
			Assert.Equal(preset.pitch, source.pitch);
			Assert.Equal(preset.echo, echo.enabled);
			Assert.Equal(preset.reverb, reverb.reverbPreset);
			Assert.Equal(preset.distortion, distortion.distortionLevel);
			Assert.True(distortion.enabled);
		}
		// Calling CrazyOn a second time turns it off, which restores pitch 1 and disables
		// distortion, echo and chorus.
		morpher.CrazyOn();
		Engine.Frame();
		Assert.Equal(1, source.pitch);
		Assert.False(distortion.enabled || echo.enabled || chorus.enabled);
	}

	[Fact]
	public void PitchStepsByAQuarterWithinAQuarterAndOneAndThreeQuarters()
	{
		AudioSource source = Make<AudioSource>("Voice");
		VoicePitcher pitcher = Make<VoicePitcher>("Pitcher");
		pitcher.AudioToPitch = source;
		Engine.Frame();
		// From pitch 1, four quarter steps would reach 2, so a result of 1.75 shows the upper
		// limit. Seven steps down from 1.75 would reach 0, so 0.25 shows the lower limit.
		for (int i = 0; i < 4; i++) pitcher.PlusPitch();
		Engine.Frame();
		Assert.Equal(1.75f, source.pitch);
		for (int i = 0; i < 7; i++) pitcher.MinusPitch();
		Engine.Frame();
		Assert.Equal(0.25f, source.pitch);
	}
}
