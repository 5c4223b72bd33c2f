/*
 * Runs a match once the gameplay scene loads. It spawns the local player's soldier at a random
 * child spawn point, keeps PlayerManager objects in a dictionary keyed by player id, and reports
 * kills in a log that clears itself. When removals leave one entry, or when SetFailure is called,
 * LevelTransitionTask plays a result sound, shows the object above the Killer text, leaves the
 * room and may show ads. The gameFinished flag keeps a later disconnect from replacing a result
 * that is already shown.
 */
using System.Collections;
using System.Collections.Generic;
using Photon;
using UnityEngine;
using UnityEngine.UI;

public class PUN_NetworkManager : PunBehaviour
{
    public static PUN_NetworkManager Instance { get; private set; }
    public Dictionary<string, PlayerManager> PlayerObjects = new Dictionary<string, PlayerManager>();

    public Text TotalPlayers;
    public Text GameLog;

    [SerializeField] private Text Killer;

    private Transform[] SpawnPoints;

    private bool gameFinished;

    void Awake()
    {
        AdsManager.HideBanner();

        // Only the first instance is stored; later ones leave Instance unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        // GetComponentsInChildren includes this object's own transform at index 0, which is why
        // SpawnPlayer draws from index 1.
        SpawnPoints = transform.GetComponentsInChildren<Transform>();
        SpawnPlayer();
    }

    void SpawnPlayer()
    {
        // Random.Range with ints excludes the upper bound, so with 5 transforms the index is 1 to
        // 4 and never the parent.
        int spawnPointIndex = Random.Range(1, SpawnPoints.Length);

        Debug.Log(spawnPointIndex);

        // PhotonNetwork.Instantiate loads the prefab by name from Resources, here from the Players
        // folder using the current player value.
        PhotonNetwork.Instantiate("Players/Soldier-" + GameManager.Instance.CurrentPlayer, SpawnPoints[spawnPointIndex].position, SpawnPoints[spawnPointIndex].rotation, 0);
    }

    public void AddPlayerToList(PlayerManager playermanager, string playerID)
    {
        // Dictionary.Add throws if the id is already present.
        PlayerObjects.Add(playerID, playermanager);
        // The count shown is one less than the number of entries held.
        TotalPlayers.text = (PlayerObjects.Count - 1).ToString();
    }

    public void RemovePlayerFromList(string playerID)
    {
        PlayerObjects.Remove(playerID);
        TotalPlayers.text = (PlayerObjects.Count - 1).ToString();

        // Removing a missing id leaves the dictionary as it is but still runs this check. When one
        // entry remains, for example three players after two removals, the match is won.
        if (PlayerObjects.Count == 1)
        {
            SetPlayerRewards();
            Killer.text = "WINNER WINNER STEAK DINNER";
            StartCoroutine(LevelTransitionTask(GameState.GameWin));
        }
    }

    public string GetAttackerName(string attackerID)
    {
        // The indexer throws KeyNotFoundException for an unknown id.
        var attackerUser = PlayerObjects[attackerID].PhotonView.owner;
        return attackerUser.NickName;
    }

    public GameObject GetAttackerObject(string attackerID)
    {
        return PlayerObjects[attackerID].gameObject;
    }

    public void IncreaseKills(string attackerID, string killedName)
    {
        PlayerObjects[attackerID].IncreaseKills();
        // Sent to all clients, including this one.
        PlayerObjects[attackerID].PhotonView.RPC("PlayerKilled", PhotonTargets.All, killedName);
        UpdateLog(PlayerObjects[attackerID].PhotonView.owner.NickName, killedName);
    }

    public void UpdateLog(string attackerName, string killedName)
    {
        string message = "<color=#bf2424>" + killedName + "</color> Killed by <color=#bf2424>" + attackerName + "</color>\n";
        GameLog.text += message.ToUpper();
        // Cancelling before rescheduling makes the log clear 5 seconds after the latest kill
        // rather than the first.
        CancelInvoke("ClearLog");
        Invoke("ClearLog", 5);
    }

    void ClearLog()
    {
        GameLog.text = string.Empty;
    }

    public void SetFailure(string killer)
    {
        Killer.text = "YOUR  WERE  KILLED  BY  <color=#bf2424 >" + killer.ToUpper() + "</color>";
        StartCoroutine(LevelTransitionTask(GameState.GameLoose));
    }

    public void SetPlayerRewards()
    {
    }

    IEnumerator LevelTransitionTask(GameState state)
    {
        // Set first so that OnDisconnectedFromPhoton ignores a disconnect that follows a shown
        // result.
        gameFinished = true;
        GDK_SFXController.Instance.StopMusicLoop();
        if (state == GameState.GameLoose)
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelFailed);
        }
        else if (state == GameState.GameWin)
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelComplete);
        }
        yield return new WaitForSeconds(2);
        ShowAds();
    }

    void ShowAds()
    {
        // Activates the object three levels above the Killer text, which contains it, before
        // leaving the room.
        Killer.transform.parent.parent.parent.gameObject.SetActive(true);
        PhotonNetwork.LeaveRoom(true);

        if (!SaveData.Instance.RemoveAds)
        {
            AdsManager.ShowAdvertisement(3, Scenes.MultiplayerGameplay.ToString());
            AdsManager.ShowBanner();
        }
    }

    //when disconnect from master
    public override void OnDisconnectedFromPhoton()
    {
        if (!gameFinished)
        {
            Killer.text = "YOUR  WERE  DISCONNECTED  FROM SERVER";
            Killer.transform.parent.parent.parent.gameObject.SetActive(true);
            PhotonNetwork.LeaveRoom(true);
        }
    }

    //when player was disconnected
    public override void OnPhotonPlayerDisconnected(PhotonPlayer other)
    {
        string message = "<color=#bf2424 >" + other.NickName + "</color> was killed\n";
        GameLog.text += message.ToUpper();
        // A player leaving the room is reported as killed and removed by the string form of their
        // id, the same form PlayerWeapon sends as the attacker id.
        RemovePlayerFromList(other.ID.ToString());

        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("OnPhotonPlayerConnected isMasterClient " + PhotonNetwork.isMasterClient);
        }
    }
}
