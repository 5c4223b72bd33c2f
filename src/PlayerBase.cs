using UnityEngine;

/// <summary>
/// Base of the player's own scripts: gives them the player's PhotonView, animator, inventory and
/// camera, found on first use and kept.
/// </summary>
public class PlayerBase : Photon.MonoBehaviour
{
    private PhotonView _photonView;
    private PlayerAnimator _playerAnimator;
    private PlayerInventory _playerInventory;
    private PlayerCamera _playerCamera;

    public PhotonView PhotonView
    {
        get
        {
            // Unity's == also counts a destroyed component as null, so a destroyed cached one is
            // looked up again.
            if (_photonView == null)
            {
                // Stays null where the object has no PhotonView, and then every get searches
                // again.
                _photonView = GetComponent<PhotonView>();
            }

            return _photonView;
        }
    }

    public PlayerAnimator PlayerAnimator
    {
        get
        {
            if (_playerAnimator == null)
            {
                // Searches this object and its active children only; a component on an inactive
                // child is never found.
                _playerAnimator = GetComponentInChildren<PlayerAnimator>();
            }

            return _playerAnimator;
        }
    }

    public PlayerInventory PlayerInventory
    {
        get
        {
            if (_playerInventory == null)
            {
                _playerInventory = GetComponentInChildren<PlayerInventory>();
            }

            return _playerInventory;
        }
    }

    public PlayerCamera PlayerCamera
    {
        get
        {
            if (_playerCamera == null)
            {
                _playerCamera = GetComponentInChildren<PlayerCamera>();
            }

            return _playerCamera;
        }
    }
}
