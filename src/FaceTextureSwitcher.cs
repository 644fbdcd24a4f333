using UnityEngine;

/// <summary>
/// Shows one of its face textures on its own renderer.
/// </summary>
public class FaceTextureSwitcher : MonoBehaviour {

	public int TextureIndicator;
	public Texture2D[] FaceTextures;

	public void SwitchTexture () {
		GetComponent<Renderer>().material.mainTexture = FaceTextures[TextureIndicator];
	}
}
