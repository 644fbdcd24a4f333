// Stand-in for NGUI's button message (outside UI plug-in): a field type only; nothing of it is called.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
}
