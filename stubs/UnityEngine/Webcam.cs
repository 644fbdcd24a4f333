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

	/// <summary>A texture whose pixels are its device's picture while it plays; paused or stopped it keeps the last frame, and that frame's size while its device is gone.</summary>
	public class WebCamTexture : Texture
	{
		Color[] frame;
		int frameWidth = 16, frameHeight = 16;

		public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) { this.deviceName = deviceName; }

		public string deviceName { get; set; }
		public bool isPlaying { get; private set; }
		public int videoRotationAngle { get { return 0; } }

		Texture2D Picture { get { return devices.FirstOrDefault(d => d.name == deviceName).picture; } }
		public override int width { get { return Picture != null ? Picture.width : frameWidth; } }
		public override int height { get { return Picture != null ? Picture.height : frameHeight; } }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }

		public Color[] GetPixels()
		{
			if (isPlaying && Picture != null) { frame = Picture.GetPixels(); frameWidth = Picture.width; frameHeight = Picture.height; }
			return frame != null && frame.Length == width * height ? (Color[])frame.Clone() : new Color[width * height];
		}

		internal override Color[] Pixels() { return GetPixels(); }
	}
}
