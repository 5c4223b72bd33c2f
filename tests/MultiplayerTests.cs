// Multiplayer (jobs 33 to 35): matchmaking from the player selection, the battle scene, the weapons.
// Another device is played through the host's join and leave.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests : GameTest
{
	/// <summary>Main menu, a name, then Multiplayer: the player selection, not yet connected.</summary>
	static void SelectMultiplayer()
	{
		StartGame();
		// The name "me" is what the game log later shows uppercased as ME.
		Run("set NameField me");
		Run("click SetName");
		Run("click Multiplayer");
		Run("wait 4");
	}

	/// <summary>Matchmaking with another device's player, then the battle scene.</summary>
	static void Battle()
	{
		SelectMultiplayer();
		Run("click PlayLevel");
		Run("wait 3");
		Run("join bob");
		// As the first matchmaking test shows, 60 s after the second player joins is enough to
		// reach the battle scene.
		Run("wait 60");
	}

	static string Status()
	{
		return GameObject.Find("StatusText").GetComponent<Text>().text;
	}

	static string Label(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	static T Mine<T>(bool mine = true) where T : PlayerBase
	{
		// Single throws unless exactly one object of T has this ownership, so a battle has one
		// local and one remote copy.
		return Object.FindObjectsOfType<T>().Single(c => c.PhotonView.isMine == mine);
	}

	// Next connects, creates a room, waits for a second player, then starts the battle.
	[Fact]
	public void Matchmaking_WaitsForAnotherPlayerThenStartsTheBattle()
	{
		SelectMultiplayer();
		Assert.Equal("PlayerSelection", SceneManager.GetActiveScene().name);
		Run("click PlayLevel");
		// The status moves from connecting to a found game, then counts the players in the room.
		Assert.Equal("CONNECTING TO SERVER...PLEASE WAIT", Status());
		Run("wait 0.1");
		Assert.Equal("GAME FOUND", Status());
		Run("wait 2");
		Assert.Contains("1 PLAYER(S)", Status());
		Run("join bob");
		Run("wait 1");
		Assert.Contains("2 PLAYER(S)", Status());
		// Two players do not start the battle at once; the scene changes only after the wait.
		Assert.Equal("PlayerSelection", SceneManager.GetActiveScene().name);
		Run("wait 60");
		Assert.Equal("MultiplayerGameplay", SceneManager.GetActiveScene().name);
		// The room is closed once the battle starts.
		Assert.False(PhotonNetwork.room.IsOpen);
	}

	[Fact]
	public void Matchmaking_KeepsWaitingWhileAlone()
	{
		SelectMultiplayer();
		Run("click PlayLevel");
		// Alone for 63 s, the player stays in the selection scene; after bob joins, 12 s are
		// enough.
		Run("wait 63");
		Assert.Equal("PlayerSelection", SceneManager.GetActiveScene().name);
		Assert.Contains("1 PLAYER(S)", Status());
		Run("join bob");
		Run("wait 12");
		Assert.Equal("MultiplayerGameplay", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Matchmaking_AbortLetsNextConnectAgain()
	{
		SelectMultiplayer();
		Run("click PlayLevel");
		Run("wait 3");
		Run("click Abort");
		Run("wait 0.1");
		// Abort leaves the room and removes the status object, so Next goes through connecting
		// again.
		Assert.Null(PhotonNetwork.room);
		Assert.Null(GameObject.Find("ConnectionStatus"));
		Run("click PlayLevel");
		Assert.Equal("CONNECTING TO SERVER...PLEASE WAIT", Status());
		Run("wait 0.1");
		Assert.Equal("GAME FOUND", Status());
	}

	[Fact]
	public void Matchmaking_DisconnectShowsTheFailure()
	{
		SelectMultiplayer();
		Run("click PlayLevel");
		Run("wait 3");
		PhotonNetwork.Disconnect();
		Run("wait 0.1");
		Assert.Equal("CONNECTION TO SERVER FAILED", Status());
		// The failure shows both in the text and as the Failed icon sprite.
		Assert.Equal("Failed", GameObject.Find("StatusIcon").GetComponent<Image>().sprite.name);
	}

	// Both avatars listed; killed by the other player, the player sees the killer and the result panel.
	[Fact]
	public void Battle_SpawnsListsAndShowsWhoKilledThePlayer()
	{
		Battle();
		PlayerManager me = Mine<PlayerManager>(), bob = Mine<PlayerManager>(false);
		// The local avatar spawns at z 0 or 30, and bob stands 5 units further along x.
		Assert.Contains(me.transform.position.z, new[] { 0f, 30f });
		Assert.Equal(me.transform.position.x + 5, bob.transform.position.x);
		Assert.Equal("Enemy", bob.gameObject.tag);
		Assert.Equal(2, PUN_NetworkManager.Instance.PlayerObjects.Count);
		// TotalPlayers shows 1 with both players in and 0 once bob leaves.
		Assert.Equal("1", Label("TotalPlayers"));

		// Bob's shots, as his device sends them; the second finds the player already dead.
		me.PhotonView.RPC("ReceiveDamage", PhotonTargets.All, 100f, bob.PhotonView.ownerId.ToString());
		// The second 100-damage shot finds the player dead, so bob's kills stay at 1.
		me.PhotonView.RPC("ReceiveDamage", PhotonTargets.All, 100f, bob.PhotonView.ownerId.ToString());
		Assert.Equal(1, bob.Kills);
		Assert.Contains("ME</COLOR> KILLED BY <COLOR=#BF2424>BOB</COLOR>", Label("GameLog"));
		Assert.Null(GameObject.Find("ResultPanel"));
		// The result panel is absent at the moment of death and appears after 2.1 s, with this
		// exact text.
		Run("wait 2.1");
		Assert.Equal("YOUR  WERE  KILLED  BY  <color=#bf2424 >BOB</color>", Label("Killer"));
	}

	[Fact]
	public void Battle_OtherPlayerLeaving_WinsAndStaysWon()
	{
		Battle();
		Run("leave bob");
		Assert.Contains("BOB</COLOR> WAS KILLED", Label("GameLog"));
		Assert.Equal("0", Label("TotalPlayers"));
		Run("wait 2.1");
		Assert.Equal("WINNER WINNER STEAK DINNER", Label("Killer"));
		// Disconnecting after the win leaves the winner text in place.
		PhotonNetwork.Disconnect();
		Run("wait 0.1");
		Assert.Equal("WINNER WINNER STEAK DINNER", Label("Killer"));
	}

	[Fact]
	public void Battle_DisconnectShowsItsMessage()
	{
		Battle();
		PhotonNetwork.Disconnect();
		Run("wait 0.1");
		Assert.Equal("YOUR  WERE  DISCONNECTED  FROM SERVER", Label("Killer"));
	}

	// Activate, fire at the rate using ammo, hit the other player, deactivate, sync the weapon id.
	[Fact]
	public void Weapons_FireHitDeactivateAndSync()
	{
		Battle();
		PlayerWeapon gun = Mine<PlayerWeapon>(), other = Mine<PlayerWeapon>(false);
		Animator animator = gun.PlayerAnimator.m_Animator;
		gun.ActivateWeapon(1);
		WeaponMeta rifle = gun.CurrentWeapon;
		Assert.Equal("Rifle", rifle.name);
		Assert.True(rifle.gameObject.activeSelf && !gun.Weapons[1].gameObject.activeSelf);
		Assert.True(animator.GetBool("hasWeapon") && animator.GetInteger("WeaponID") == 1);

		gun.FireWeapon();
		// The second shot falls inside the fire interval, so one round is spent (29 / 60) and one
		// hit lands on the other player.
		gun.FireWeapon();
		Assert.Equal("29 / 60", gun.PlayerInventory.AmmoText.text);
		Assert.Equal(75, Mine<PlayerManager>(false).Health);
		Assert.True(gun.CrosshairHit.GetBool("Hit") && rifle.MuzzleFlash.isPlaying);
		Assert.Equal("RifleFire", gun.GetComponent<AudioSource>().lastOneShot.name);
		Run("wait 0.15");
		gun.FireWeapon();
		Assert.Equal(28, rifle.CurrentAmmo);

		var sent = new List<object>();
		// What the local weapon writes into the list is read back by the remote copy, which then
		// equips the rifle.
		gun.OnPhotonSerializeView(new PhotonStream(true, sent), new PhotonMessageInfo());
		other.OnPhotonSerializeView(new PhotonStream(false, sent), new PhotonMessageInfo());
		Assert.Equal("Rifle", other.CurrentWeapon.name);
		Assert.True(other.CurrentWeapon.gameObject.activeSelf);

		gun.DeactivateWeapon();
		Assert.True(gun.CurrentWeapon == null && gun.CurrentWeaponID == 0 && !rifle.gameObject.activeSelf);
		Assert.False(animator.GetBool("hasWeapon"));
	}

	[Fact]
	public void Weapons_EmptyClipReloadsFromAmmo_ThenClicks()
	{
		Battle();
		PlayerWeapon gun = Mine<PlayerWeapon>();
		gun.ActivateWeapon(2);
		WeaponMeta pistol = gun.CurrentWeapon;
		for (int clip = 0; clip < 2; clip++)
		{
			// The loop fires once per frame until the clip is empty, capped at 600 frames.
			for (int frame = 0; frame < 600 && pistol.CurrentAmmo > 0; frame++)
			{
				gun.FireWeapon();
				PlayerLoop.Frame();
			}
			Run("wait 0.7");
			gun.FireWeapon();
			// Only the first empty clip starts a reload; the second finds no reserve left.
			Assert.Equal(clip == 0, gun.PlayerAnimator.m_Animator.GetBool("IsReloading"));
			Run("wait 1.1");
		}
		Assert.True(pistol.CurrentAmmo == 0 && pistol.AmmoAmount == 0 && !pistol.isReloading);
		Assert.Equal("EmptyClip", gun.GetComponent<AudioSource>().lastOneShot.name);
	}

	[Fact]
	public void WeaponId_OutOfRangeIsIgnored()
	{
		Battle();
		PlayerWeapon gun = Mine<PlayerWeapon>(), other = Mine<PlayerWeapon>(false);
		gun.ActivateWeapon(1);
		// Ids 0 and 3 are ignored, so weapon 1 stays equipped.
		gun.ActivateWeapon(0);
		gun.ActivateWeapon(3);
		Assert.True(gun.CurrentWeaponID == 1 && gun.CurrentWeapon.gameObject.activeSelf);
		// A synced id of 3 leaves the remote copy with nothing equipped.
		other.OnPhotonSerializeView(new PhotonStream(false, new List<object> { 3 }), new PhotonMessageInfo());
		Assert.True(other.CurrentWeapon == null && other.Weapons.All(w => !w.gameObject.activeSelf));

		// -1 unequips: every weapon hidden, with or without one held before.
		other.ActivateWeapon(-1);
		gun.ActivateWeapon(-1);
		Assert.True(gun.Weapons.All(w => !w.gameObject.activeSelf) && !gun.PlayerAnimator.m_Animator.GetBool("hasWeapon"));
	}

	[Fact]
	public void Weapons_ReloadPickupAndSwitch_KeepTheClipsRounds()
	{
		Battle();
		PlayerWeapon gun = Mine<PlayerWeapon>();
		gun.ActivateWeapon(1);
		WeaponMeta rifle = gun.CurrentWeapon;
		gun.FireWeapon();
		rifle.isReloading = true;
		Run("wait 2.1");
		// A reload after one shot refills the clip from the reserve: 29 / 60 becomes 30 / 59.
		Assert.Equal("30 / 59", rifle.CurrentAmmo + " / " + rifle.AmmoAmount);

		gun.FireWeapon();
		// After a shot (29 / 59), AddAmmo takes the reserve to 69 and tops up the clip, giving 30
		// / 68.
		rifle.AddAmmo(10);
		Assert.Equal("30 / 68", rifle.CurrentAmmo + " / " + rifle.AmmoAmount);

		Run("wait 0.15");
		gun.FireWeapon();
		gun.ActivateWeapon(2);
		// Switching away and back refills the clip: after a shot at 29 / 68, it shows 30 / 67.
		gun.ActivateWeapon(1);
		Assert.Equal("30 / 67", rifle.CurrentAmmo + " / " + rifle.AmmoAmount);
	}
}
