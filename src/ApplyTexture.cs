using UnityEngine;

/// <summary>
/// Grabs the part of the screen under the photo booth's placing mask and puts it on the face.
/// </summary>
public class ApplyTexture : MonoBehaviour {

	public Renderer FaceRenderer;

	/// <summary>
	/// The mask is a square of Screen.width on a side, drawn from GUI y (Screen.height/2)-(Screen.width/2);
	/// GUI y runs down from the top, screen pixels up from the bottom.
	/// </summary>
	public void DoGrap () {
		int size = Screen.width;
		int bottom = Screen.height - ((Screen.height/2)-(Screen.width/2)) - size;
		Texture2D face = new Texture2D(size, size);
		face.ReadPixels(new Rect(0, bottom, size, size), 0, 0);
		face.Apply();
		FaceRenderer.material.mainTexture = face;
	}
}
