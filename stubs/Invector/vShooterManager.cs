// Stand-in for Invector's third-person shooter manager: only the aiming flag the game toggles.
using UnityEngine;

public class vShooterManager : MonoBehaviour
{
    public bool alwaysAiming;
}
