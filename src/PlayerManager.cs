using UnityEngine;

/// <summary>
/// A player's avatar in the battle: listed with PUN_NetworkManager under its owner's id, takes
/// damage, and on the owner's own client reports its death to the network manager.
/// </summary>
public class PlayerManager : PlayerBase
{
    public float Health = 100;
    public int Kills;
    private bool isDead;

    void Start()
    {
        PUN_NetworkManager.Instance.AddPlayerToList(this, PhotonView.ownerId.ToString());

        // Other players' avatars are what PlayerWeapon's ray may hit:
        if (!PhotonView.isMine)
        {
            gameObject.tag = "Enemy";
        }
    }

    [PunRPC]
    public void ReceiveDamage(float damage, string attackerID)
    {
        if (isDead)
        {
            return;
        }

        Health = Mathf.Max(Health - damage, 0);
        if (Health > 0)
        {
            return;
        }

        isDead = true;
        if (PhotonView.isMine)
        {
            PUN_NetworkManager.Instance.IncreaseKills(attackerID, PhotonNetwork.playerName);
            PUN_NetworkManager.Instance.SetFailure(PUN_NetworkManager.Instance.GetAttackerName(attackerID));
        }
    }

    /// <summary>
    /// Counts a kill on the killer's avatar; PlayerKilled announces it on the killer's own client.
    /// </summary>
    public void IncreaseKills()
    {
        Kills++;
    }

    [PunRPC]
    public void PlayerKilled(string killedName)
    {
        if (PhotonView.isMine)
        {
            Debug.Log("You killed " + killedName);
        }
    }
}
