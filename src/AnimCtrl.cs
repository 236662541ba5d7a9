using UnityEngine;

/// <summary>
/// The path follower that SecondMoveScript.pathfollow refers to; nothing calls a member of it.
/// </summary>
public class AnimCtrl : MonoBehaviour
{
}
