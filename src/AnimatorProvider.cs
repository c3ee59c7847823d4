using UnityEngine;

/// <summary>
/// The kinds of explosion a shot can show, and the animator controller the tanks are given.
/// </summary>
public class AnimatorProvider : MonoBehaviour
{
    public enum AnimationType
    {
        EXPLOSION_SMALL,
        EXPLOSION_LARGE
    }

    public RuntimeAnimatorController tankController;
}
