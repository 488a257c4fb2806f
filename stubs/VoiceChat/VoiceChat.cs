// Stand-in for the voice chat library: the recorder's push-to-talk flag and the per-player network proxy.
using UnityEngine;

public class VoiceChatRecorder : MonoBehaviour
{
	public static VoiceChatRecorder Instance;
	public bool voiceButtonIsDown;
	void Awake() { Instance = this; }
	void OnDestroy() { if (Instance == this) Instance = null; }
}

public class VoiceChatNetworkProxy : MonoBehaviour { }
