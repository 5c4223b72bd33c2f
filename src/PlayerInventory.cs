using UnityEngine;
using UnityEngine.UI;

public class PlayerInventory : MonoBehaviour
{
    public Text AmmoText;

    /// <summary>
    /// Shows the selected weapon's ammo as "clip / reserve".
    /// </summary>
    public void UpdateSelectedSlotUI()
    {
        var weapon = GetComponentInParent<PlayerWeapon>().CurrentWeapon;
        AmmoText.text = weapon.CurrentAmmo + " / " + weapon.AmmoAmount;
    }
}
