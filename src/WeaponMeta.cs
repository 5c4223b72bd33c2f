/*
 * Holds one weapon's settings and ammo. CurrentAmmo is the loaded clip and AmmoAmount is the
 * reserve, and AddAmmo, ActivateWeapon and the reload in Update all move ammo from reserve to clip
 * in the same way. InitWeapon must run first, because it finds the parent PhotonView that Update
 * uses to send StopReload when a reload ends.
 */
using UnityEngine;

public class WeaponMeta : MonoBehaviour
{
    [Header("Info")]
    public WeaponTypes WeaponType;
    public WeaponCategories WeaponCategory;
    public int WeaponID;
    public Sprite WeaponIcon;

    [Header("Ammo")]
    public bool InfiniteAmmo;
    public int AmmoAmount;
    public int ClipSize;
    public int CurrentAmmo;

    [Header("Settings")]
    public GameObject BulletSpawn;
    public float WeaponDamage = 10f;
    public float FireRate = 0.1f;
    public float ReloadTime = 1;
    public float WeaponRange = 200f;

    [Header("Effect")]
    public ParticleSystem MuzzleFlash;

    [Header("Audio")]
    public AudioClip WeaponFire;
    public AudioClip EmptyClip;

    public bool isReloading;
    private float weaponReloadTime;
    private PhotonView _view;

    public enum WeaponCategories
    {
        Knife,
        Pistol,        
        ShotGun,
        MiniMachine,
        SemiAutoRifle,        
        AssaultRifle,
        HealthKit
    }

    public enum WeaponTypes
    {
        Melee,
        Ranged
    }

    public void InitWeapon()
    {
        _view = GetComponentInParent<PhotonView>();
        DeactivateWeapon();
    }

    public void AddAmmo(int ammo)
    {
        AmmoAmount += ammo;
        // The refill is the clip's free space, limited by the reserve. For example, ClipSize 30,
        // CurrentAmmo 12 and AmmoAmount 10 plus 20 give a refill of 18, leaving a full clip and 12
        // in reserve.
        int refill = Mathf.Clamp(ClipSize - CurrentAmmo, 0, AmmoAmount);

        CurrentAmmo += refill;

        AmmoAmount -= refill;
        // Keeps the reserve within 0 to 999.
        AmmoAmount = Mathf.Clamp(AmmoAmount, 0, 999);
    }

    public void ActivateWeapon()
    {
        gameObject.SetActive(true);
        int refill = Mathf.Clamp(ClipSize - CurrentAmmo, 0, AmmoAmount);

        CurrentAmmo += refill;

        AmmoAmount -= refill;
        AmmoAmount = Mathf.Clamp(AmmoAmount, 0, 999);
    }

    public void DeactivateWeapon()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Update only runs while the weapon object is active, so a hidden weapon's reload pauses.
        if (isReloading)
        {
            // Frame times add up until they reach ReloadTime, and the reload completes on that
            // frame.
            if (weaponReloadTime >= ReloadTime)
            {
                weaponReloadTime = 0;
                int refill = Mathf.Clamp(ClipSize - CurrentAmmo, 0, AmmoAmount);

                CurrentAmmo += refill;

                AmmoAmount -= refill;
                AmmoAmount = Mathf.Clamp(AmmoAmount, 0, 999);
                isReloading = false;
                // Tells every client to clear the IsReloading animator flag through the StopReload
                // RPC.
                _view.RPC("StopReload", PhotonTargets.All);
            }
            else
            {
                weaponReloadTime += Time.deltaTime;
            }
        }
    }
}
