/*
 * Exposes one public Camera field for this player object to hold.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public Camera _Camera;
}
