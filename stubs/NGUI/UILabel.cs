// Stand-in for NGUI's label (outside UI plug-in): the text that it shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
