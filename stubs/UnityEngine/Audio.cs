// Stand-in for Unity's audio (UnityEngine): clips with real samples, sources that play on game time, filters that keep their settings, and a microphone that hears the host's room.
using System;

namespace UnityEngine
{
	public enum AudioReverbPreset { Off, Plain, Drugged, Psychotic, Dizzy }

	public enum FFTWindow { Rectangular, BlackmanHarris }

	public class AudioClip : Object
	{
		float[] data;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return samples / (float)frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		/// <summary>Reads from the sample offset on, wrapping at the end of the clip.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length && this.data.Length > 0; i++)
				data[i] = this.data[(offsetSamples * channels + i) % this.data.Length];
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length && this.data.Length > 0; i++)
				this.data[(offsetSamples * channels + i) % this.data.Length] = data[i];
			return true;
		}

		internal float Sample(long index, int channel) { return data[(index * channels + channel) % data.Length]; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		double started, oneShotEnd;
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;

		/// <summary>True for the clip's length over the pitch, in game time, after Play.</summary>
		public bool isPlaying
		{
			get { return playing && clip != null && Time.timeAsDouble < started + clip.length / Math.Abs(pitch) || Time.timeAsDouble < oneShotEnd; }
		}

		public void Play() { playing = true; started = Time.timeAsDouble; }
		public void Stop() { playing = false; oneShotEnd = 0; }
		/// <summary>
		/// The volume scale is ignored and the clip's samples are not kept: unlike Unity, which
		/// plays the clip, here a one-shot only keeps isPlaying true for its length over the pitch,
		/// and GetOutputData stays silent for it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { oneShotEnd = Math.Max(oneShotEnd, Time.timeAsDouble + clip.length / Math.Abs(pitch)); }

		/// <summary>The last samples played, ending at the play position.</summary>
		public void GetOutputData(float[] samples, int channel)
		{
			bool on = playing && isPlaying;
			long end = on ? (long)((Time.timeAsDouble - started) * pitch * clip.frequency) : 0;
			for (int i = 0; i < samples.Length; i++)
			{
				long k = end - samples.Length + i;
				samples[i] = on && k >= 0 ? clip.Sample(k, channel) : 0;
			}
		}

		/// <summary>Magnitudes of the windowed output's spectrum, from 0 Hz up to half the clip's rate.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			// Any array length is accepted and run through a plain discrete Fourier transform,
			// whereas Unity requires a power of two from 64 to 8192.
			int n = samples.Length * 2;
			float[] x = new float[n];
			GetOutputData(x, channel);
			for (int i = 0; i < n && window == FFTWindow.BlackmanHarris; i++)
			{
				double t = 2 * Math.PI * i / (n - 1);
				x[i] *= (float)(0.35875 - 0.48829 * Math.Cos(t) + 0.14128 * Math.Cos(2 * t) - 0.01168 * Math.Cos(3 * t));
			}
			for (int k = 0; k < samples.Length; k++)
			{
				double re = 0, im = 0;
				for (int i = 0; i < n; i++)
				{
					re += x[i] * Math.Cos(2 * Math.PI * k * i / n);
					im -= x[i] * Math.Sin(2 * Math.PI * k * i / n);
				}
				samples[k] = (float)(Math.Sqrt(re * re + im * im) / n);
			}
		}
	}

	public class AudioDistortionFilter : Behaviour
	{
		public float distortionLevel { get; set; }
	}

	public class AudioEchoFilter : Behaviour
	{
		public float delay { get; set; }
		public float decayRatio { get; set; }
		public float dryMix { get; set; }
		public float wetMix { get; set; }
	}

	public class AudioChorusFilter : Behaviour
	{
		public float dryMix { get; set; }
		public float wetMix1 { get; set; }
		public float wetMix2 { get; set; }
		public float wetMix3 { get; set; }
		public float delay { get; set; }
		public float rate { get; set; }
		public float depth { get; set; }
		public float feedback { get; set; }
	}

	/// <summary>
	/// Empty here, and no filter's settings are read anywhere, so no sound is changed, whereas
	/// Unity's filters process the source's audio.
	/// </summary>
	public class AudioHighPassFilter : Behaviour { }

	public class AudioLowPassFilter : Behaviour { }

	public class AudioReverbZone : Behaviour
	{
		public AudioReverbPreset reverbPreset { get; set; }
	}

	public static class AudioSettings
	{
		public static int outputSampleRate { get; set; } = 48000;
	}

	/// <summary>One microphone that records the host's room into a clip as game time passes.</summary>
	public static class Microphone
	{
		static AudioClip recording;
		static bool looping;
		static long first, written;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = AudioClip.Create(deviceName, lengthSec * frequency, 1, frequency, false, false);
			looping = loop;
			first = written = (long)(Time.timeAsDouble * frequency);
			return recording;
		}

		/// <summary>Where the microphone is writing in its clip.</summary>
		public static int GetPosition(string deviceName)
		{
			return recording == null ? 0 : (int)((written - first) % recording.samples);
		}

		public static void End(string deviceName) { recording = null; }

		internal static void Advance()
		{
			if (recording == null) return;
			long now = (long)(Time.timeAsDouble * recording.frequency);
			float[] room = Engine.RoomSamples, one = new float[1];
			for (; written < now; written++)
			{
				if (!looping && written - first >= recording.samples) { recording = null; return; }
				one[0] = written < room.Length ? room[written] : 0;
				recording.SetData(one, (int)((written - first) % recording.samples));
			}
		}
	}
}
