// Stand-in for NGUI's slider (outside UI plug-in): the value that the user sets.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}
