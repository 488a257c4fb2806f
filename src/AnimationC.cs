using UnityEngine;

/// <summary>
/// A networked player's component; PlayerProfile only holds a reference to it.
/// </summary>
public class AnimationC : MonoBehaviour {
}
