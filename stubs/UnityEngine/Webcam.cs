// Stand-in for Unity's webcams (UnityEngine): the host's devices, each with the picture that it sees.
using System.Linq;

namespace UnityEngine
{
	public struct WebCamDevice
	{
		public WebCamDevice(string name, bool isFrontFacing, Texture2D picture)
		{
			this.name = name;
			this.isFrontFacing = isFrontFacing;
			this.picture = picture;
		}

		public string name { get; }
		public bool isFrontFacing { get; }
		/// <summary>What the camera sees (host surface).</summary>
		public Texture2D picture { get; }
	}

	/// <summary>A texture whose pixels are its device's picture while it plays, from the frame after Play on; until its first frame it is 16 by 16, and paused, stopped or without its device it keeps the last frame and its size.</summary>
	public class WebCamTexture : Texture
	{
		Color[] frame;
		int frameWidth = 16, frameHeight = 16, playedAt, arrivedAt;

		public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) { this.deviceName = deviceName; }

		public string deviceName { get; set; }
		public bool isPlaying { get; private set; }
		public int videoRotationAngle { get { return 0; } }

		Texture2D Picture { get { return devices.FirstOrDefault(d => d.name == deviceName).picture; } }
		public override int width { get { Arrive(); return frameWidth; } }
		public override int height { get { Arrive(); return frameHeight; } }

		public void Play() { if (!isPlaying) playedAt = Time.frameCount; isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }

		/// <summary>Takes the device's picture once a frame while playing, from the frame after Play on.</summary>
		void Arrive()
		{
			if (!isPlaying || Time.frameCount <= playedAt || Time.frameCount == arrivedAt) return;
			Texture2D picture = Picture;
			if (picture != null) { frame = picture.GetPixels(); frameWidth = picture.width; frameHeight = picture.height; arrivedAt = Time.frameCount; }
		}

		public Color[] GetPixels()
		{
			Arrive();
			return frame != null ? (Color[])frame.Clone() : new Color[frameWidth * frameHeight];
		}

		internal override Color[] Pixels() { return GetPixels(); }
	}
}
