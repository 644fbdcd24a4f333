// Stand-in for the gallery plug-in's ScreenshotManager (outside plug-in): a field type only; nothing of it is called.
using UnityEngine;

public class ScreenshotManager : MonoBehaviour
{
}
