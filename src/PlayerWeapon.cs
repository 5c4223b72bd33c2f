/*
 * Handles a player's weapons. Awake finds the WeaponContainer child and collects and hides its
 * WeaponMeta weapons, and ActivateWeapon and DeactivateWeapon switch the current one by a 1-based
 * id. FireWeapon applies the fire rate, ammo and reload rules before casting a ray from the camera
 * centre. Hits on objects tagged Enemy send ReceiveDamage to their PhotonView, and every shot
 * sends NetworkFire so that all clients play the effects. OnPhotonSerializeView sends the owner's
 * CurrentWeaponID so that remote copies show the same weapon.
 */
using Photon;
using UnityEngine;

public class PlayerWeapon : PlayerBase, IPunObservable
{
    public WeaponMeta CurrentWeapon;
    public int CurrentWeaponID;
    public WeaponMeta[] Weapons;
    public Animator CrosshairHit;
    public Transform WeaponContainer;
    /// <summary>
    /// Time after which the next shot or empty click is allowed.
    /// </summary>
    private float nextFireTime;
    private AudioSource m_Audio;
    private RaycastHit hit;
    private Ray ray;

    private void Awake()
    {
        m_Audio = GetComponent<AudioSource>();

        // Takes the first descendant named WeaponContainer. GetComponentsInChildren also includes
        // this object itself.
        var childs = GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].name == "WeaponContainer")
            {
                WeaponContainer = childs[i];
                break;
            }
        }

        // Without includeInactive, only weapons that are active at this point are collected.
        // InitWeapon then hides each one.
        Weapons = WeaponContainer.GetComponentsInChildren<WeaponMeta>();
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].InitWeapon();
        }
    }

    [PunRPC]
    public void ActivateWeapon(int WeaponID)
    {
        // Ids are 1-based into Weapons, and -1 means unarmed. Id 0 and out-of-range ids are
        // ignored. With 3 weapons, id 2 selects Weapons[1].
        if (WeaponID != -1 && (WeaponID < 1 || WeaponID > Weapons.Length))
        {
            return;
        }

        if (WeaponID == -1)
        {
            PlayerAnimator.m_Animator.SetInteger("WeaponID", 0);
            PlayerAnimator.m_Animator.SetBool("hasWeapon", false);
        }
        else
        {
            CurrentWeapon = Weapons[WeaponID - 1];
            PlayerAnimator.m_Animator.SetInteger("WeaponID", WeaponID);
            PlayerAnimator.m_Animator.SetBool("hasWeapon", true);
        }

        // All weapons are hidden first so that only the selected one ends up active. Activating it
        // also tops up its clip from the reserve.
        ResetWeapons();
        CurrentWeaponID = WeaponID;
        if (WeaponID != -1)
        {
            CurrentWeapon.ActivateWeapon();
        }
    }

    void ResetWeapons()
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].gameObject.SetActive(false);
        }
    }

    [PunRPC]
    public void DeactivateWeapon()
    {
        if (CurrentWeapon != null)
        {
            ResetWeapons();
            CurrentWeapon = null;
        }

        CurrentWeaponID = 0;
        PlayerAnimator.m_Animator.SetInteger("WeaponID", 0);
        PlayerAnimator.m_Animator.SetBool("hasWeapon", false);
    }

    [PunRPC]
    public void StopReload()
    {
        PlayerAnimator.m_Animator.SetBool("IsReloading", false);
    }

    public void FireWeapon()
    {
        // CurrentWeapon must be set before this is called.
        if (!CurrentWeapon.isReloading)
        {
            if (CurrentWeapon.CurrentAmmo > 0)
            {
                // FireRate acts as a minimum gap between shots: a shot at 1.00 with FireRate 0.1
                // blocks the next one until Time.time passes 1.10.
                if (Time.time > nextFireTime)
                {
                    nextFireTime = Time.time;
                    nextFireTime += CurrentWeapon.FireRate;

                    if (!CurrentWeapon.InfiniteAmmo)
                    {
                        CurrentWeapon.CurrentAmmo--;
                    }

                    PlayerInventory.UpdateSelectedSlotUI();

                    // Viewport point (0.5, 0.5) is the centre of the camera view.
                    ray = PlayerCamera._Camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                    if (Physics.Raycast(ray, out hit, CurrentWeapon.WeaponRange))
                    {
                        if (hit.transform.CompareTag("Enemy"))
                        {
                            var hitView = hit.transform.gameObject.GetComponent<PhotonView>();
                            if (hitView != null)
                            {
                                // Damage goes to all clients, along with the shooter's owner id as
                                // a string, the same form PUN_NetworkManager uses as its
                                // dictionary keys.
                                hitView.RPC("ReceiveDamage", PhotonTargets.All, CurrentWeapon.WeaponDamage, PhotonView.ownerId.ToString());
                                CrosshairHit.SetTrigger("Hit");
                            }
                        }
                    }

                    // Sent whether or not the ray hit, so every client plays the muzzle flash,
                    // sound and fire animation.
                    PhotonView.RPC("NetworkFire", PhotonTargets.All);
                }
            }
            else
            {
                // The clip is empty. If there is reserve ammo, a reload starts, and WeaponMeta's
                // Update completes it. With no reserve, the empty click plays at most once per
                // FireRate.
                if (CurrentWeapon.AmmoAmount > 0)
                {
                    CurrentWeapon.isReloading = true;
                }

                // The animator flag is only written when it differs from isReloading.
                if (PlayerAnimator.m_Animator.GetBool("IsReloading") != CurrentWeapon.isReloading)
                {
                    PlayerAnimator.m_Animator.SetBool("IsReloading", CurrentWeapon.isReloading);
                }

                if (Time.time > nextFireTime)
                {
                    nextFireTime = Time.time;
                    nextFireTime += CurrentWeapon.FireRate;

                    if (!CurrentWeapon.isReloading)
                    {
                        m_Audio.PlayOneShot(CurrentWeapon.EmptyClip);
                    }
                }
            }
        }
        else
        {
            if (CurrentWeapon.isReloading)
            {
                if (PlayerAnimator.m_Animator.GetBool("IsReloading") != CurrentWeapon.isReloading)
                {
                    PlayerAnimator.m_Animator.SetBool("IsReloading", CurrentWeapon.isReloading);
                }
            }
        }
    }

    [PunRPC]
    public void NetworkFire()
    {
        if (CurrentWeapon.MuzzleFlash != null)
        {
            CurrentWeapon.MuzzleFlash.Play();
        }

        m_Audio.PlayOneShot(CurrentWeapon.WeaponFire);
        PlayerAnimator.m_Animator.SetTrigger("Fire");
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The owning client writes its current id, and the others read it.
        if (stream.isWriting)
        {
            stream.SendNext(CurrentWeaponID);
        }
        else
        {
            int lastID = CurrentWeaponID;

            CurrentWeaponID = (int)stream.ReceiveNext();

            // Remote copies only change the shown weapon when the id changes and lies within 1 to
            // Weapons.Length. They do not call WeaponMeta.ActivateWeapon, so no ammo moves there.
            if (CurrentWeaponID != lastID)
            {
                if (CurrentWeaponID > 0 && CurrentWeaponID <= Weapons.Length)
                {
                    if (Weapons.Length > 0)
                    {
                        ResetWeapons();
                        Weapons[CurrentWeaponID - 1].gameObject.SetActive(true);
                        CurrentWeapon = Weapons[CurrentWeaponID - 1];
                    }
                }
            }
        }
    }
}
