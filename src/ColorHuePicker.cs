/*
 * Maps a hue to a drag point's x, and a dragged x back to hue.
 */
using UnityEngine;

public class ColorHuePicker : MonoBehaviour
{

	void SetColor (HSBColor color)
	{
		SendMessage ("SetDragPoint", new Vector3 (color.h, 0, 0));
	}

	void OnDrag (Vector3 point)
	{
		transform.parent.BroadcastMessage ("SetHue", point.x);
	}
}
