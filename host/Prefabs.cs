// The prefabs the game loads from Resources: the battle avatars, the survival weapon and enemy, and
// Leadbolt's SDK bridge object.
using UnityEngine;
using static SceneKit;

public static class Prefabs
{
	public static void Register()
	{
		for (int n = 1; n <= 3; n++)
		{
			int soldier = n;
			Resources.RegisterPrefab("Players/Soldier-" + soldier, () => Soldier(soldier));
		}
		Resources.RegisterPrefab("Survival/Weapon-1", () => Body("Weapon-1", "Untagged", true));
		// SurvivalModeManager activates each enemy 0.2 s after placing it.
		Resources.RegisterPrefab("Survival/Enemy-1", () => Body("Enemy-1", "Enemy", false));
		Resources.RegisterPrefab("BrireLio/EasyMonetizer/Leadbolt/AppTrackerAndroid", () => Obj("AppTrackerAndroid"));
	}

	/// <summary>
	/// A battle avatar. Its camera looks along +x, where the Photon stand-in puts the other players'
	/// avatars (5 units apart), so a shot at the screen centre can hit them.
	/// </summary>
	static GameObject Soldier(int n)
	{
		GameObject soldier = Obj("Soldier-" + n);
		soldier.AddComponent<PhotonView>();
		soldier.AddComponent<Collider>();
		soldier.AddComponent<AudioSource>();
		soldier.AddComponent<PlayerAnimator>().m_Animator = soldier.AddComponent<Animator>();
		soldier.AddComponent<PlayerInventory>().AmmoText = Txt("AmmoText", soldier.transform);
		soldier.AddComponent<PlayerManager>();
		soldier.AddComponent<PlayerWeapon>().CrosshairHit = Obj("Crosshair", soldier.transform).AddComponent<Animator>();

		Transform weapons = Obj("WeaponContainer", soldier.transform).transform;
		Weapon("Rifle", weapons, 1, WeaponMeta.WeaponCategories.AssaultRifle, 30, 90, 0.1f, 2, 25, 200);
		Weapon("Pistol", weapons, 2, WeaponMeta.WeaponCategories.Pistol, 12, 24, 0.3f, 1, 20, 100);

		GameObject eye = Obj("Camera", soldier.transform);
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		eye.AddComponent<PlayerCamera>()._Camera = eye.AddComponent<Camera>();
		return soldier;
	}

	static void Weapon(string name, Transform container, int id, WeaponMeta.WeaponCategories category, int clipSize, int ammo, float fireRate, float reloadTime, float damage, float range)
	{
		WeaponMeta weapon = Obj(name, container).AddComponent<WeaponMeta>();
		weapon.WeaponType = WeaponMeta.WeaponTypes.Ranged;
		weapon.WeaponCategory = category;
		weapon.WeaponID = id;
		weapon.WeaponIcon = Spr(name);
		weapon.ClipSize = clipSize;
		weapon.AmmoAmount = ammo;
		weapon.FireRate = fireRate;
		weapon.ReloadTime = reloadTime;
		weapon.WeaponDamage = damage;
		weapon.WeaponRange = range;
		weapon.BulletSpawn = Obj("BulletSpawn", weapon.transform);
		weapon.MuzzleFlash = Obj("MuzzleFlash", weapon.transform).AddComponent<ParticleSystem>();
		weapon.WeaponFire = Clip(name + "Fire");
		weapon.EmptyClip = Clip("EmptyClip");
	}

	static GameObject Body(string name, string tag, bool active)
	{
		GameObject body = Obj(name, null, active);
		body.tag = tag;
		body.AddComponent<Collider>();
		return body;
	}
}
