using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    /// <summary>
    /// Public so it can be set in the Inspector; nothing in this class assigns it.
    /// </summary>
    public Animator m_Animator;
}
