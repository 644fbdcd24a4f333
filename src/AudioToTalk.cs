using UnityEngine;

/// <summary>
/// Flags shared by RandomTalkSound and TalkingControl: whether the character may listen and talk
/// back, may talk at random, and is talking now.
/// </summary>
public class AudioToTalk : MonoBehaviour {

	public bool canLisenAndTalk;
	public bool canRandomTalk;
	public bool isOnTalking;
}
