/*
 * Drives Photon matchmaking for one match. ConnectToServer connects with the game version,
 * OnConnectedToMaster joins a random room, and a failed join creates a new open room. OnJoinedRoom
 * then starts a countdown that restarts until enough players are present, and then the gameplay
 * scene loads. Every step reports through ChangeProcessIcon and ProcessLog, which drive one status
 * panel. The isConnecting flag ties the callbacks to a user request, and AbortConnection clears it
 * before leaving so that the return to the master server does not start a new search.
 */
using Photon;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PUN_ConnectionManager : PunBehaviour
{
    public enum processStatus
    {
        Working,
        Failed,
        Complete
    }

    [Header("UI Panels")]
    public GameObject ConnectionStatus;
    public Animator ConnectionStatusAnim;
    public Image ConnectionStatusIcon;
    public Text ConnectionStatusText;
    public Sprite[] StatusIcons;

    bool isConnecting;

    [Header("Server Options")]
    public byte MaxPlayersPerRoom = 20;
    public byte MinPlayersPerRoom = 2;
    /// <summary>
    /// Countdown in seconds for WaitForPlayers. It is decremented in place, so a later round starts
    /// from whatever value was last assigned: 10 after a short room, or 30 after an abort.
    /// </summary>
    float WaitTime = 60;

    /// <summary>
    /// Passed to ConnectUsingSettings. Photon only matches clients that connect with the same
    /// version string.
    /// </summary>
    private string _gameVersion = "1.0.4";

    void Awake()
    {
        // Lobby joining is off because matchmaking goes straight to JoinRandomRoom from the master
        // server. Scene sync lets other clients follow the level the master client loads in
        // StartBattle.
        PhotonNetwork.autoJoinLobby = false;
        PhotonNetwork.automaticallySyncScene = true;

        ConnectionStatus.SetActive(false);
    }

    public void ConnectToServer()
    {
        PhotonNetwork.playerName = SaveData.Instance.PlayerName;

        ChangeProcessIcon(processStatus.Working);
        // Set before connecting so that OnConnectedToMaster knows this request asked for a search.
        isConnecting = true;
        ConnectionStatus.SetActive(true);
        ProcessLog("Connecting to Server...Please Wait");
        PhotonNetwork.ConnectUsingSettings(_gameVersion);
    }

    public void AbortConnection()
    {
        FindObjectOfType<GDK_PlayerSelection>().StartLoadNextScene = false;
        // Clearing isConnecting before LeaveRoom and Disconnect keeps OnConnectedToMaster from
        // searching again when the client drops back to the master server.
        ConnectionFailed();
        // Resets the countdown for the next attempt, and StopAllCoroutines halts any running
        // WaitForPlayers.
        WaitTime = 30;
        StopAllCoroutines();
        PhotonNetwork.LeaveRoom(true);
        PhotonNetwork.Disconnect();
    }

    IEnumerator WaitForPlayers()
    {
        yield return new WaitForSeconds(2);

        ChangeProcessIcon(processStatus.Working);
        ProcessLog("<color=#f7c82eff>(" + (int)WaitTime + " s)</color> Waiting for players...<color=#f7c82eff>" + (PhotonNetwork.room.PlayerCount) + " player(s)</color> ready");

        while (WaitTime > 0)
        {
            // The countdown advances per frame with Time.deltaTime, so the label refreshes every
            // frame with the remaining whole seconds and the current room size.
            WaitTime -= Time.deltaTime;
            ProcessLog("<color=#f7c82eff>(" + (int)WaitTime + " s)</color> Waiting for players...<color=#f7c82eff>" + (PhotonNetwork.room.PlayerCount) + " player(s)</color> ready");
            yield return null;
        }

        // Once time runs out, the room size is checked. With MinPlayersPerRoom at 2 and one player
        // present, the countdown restarts at 10 seconds after the 2 second delay at the top. With
        // two or more players, the battle starts.
        if (PhotonNetwork.room.PlayerCount < MinPlayersPerRoom)
        {
            WaitTime = 10;
            StartCoroutine(WaitForPlayers());
        }
        else if (WaitTime <= 0 && PhotonNetwork.room.PlayerCount >= MinPlayersPerRoom)
        {
            StartBattle();
        }
    }

    void StartBattle()
    {
        AdsManager.HideBanner();
        ProcessLog("Starting Battle...Please Wait");
        // Closing the room stops new players from joining a match that is already loading.
        PhotonNetwork.room.IsOpen = false;
        PhotonNetwork.LoadLevel("MultiplayerGameplay");
    }

    void ChangeProcessIcon(processStatus status)
    {
        // StatusIcons must hold at least three sprites: index 0 for Working, 1 for Failed and 2
        // for Complete.
        switch (status)
        {
            case processStatus.Working:
                ConnectionStatusAnim.SetBool("Working", true);
                ConnectionStatusIcon.sprite = StatusIcons[0];
                break;
            case processStatus.Failed:
                ConnectionStatusAnim.SetBool("Working", false);
                ConnectionStatusIcon.sprite = StatusIcons[1];
                break;
            case processStatus.Complete:
                ConnectionStatusAnim.SetBool("Working", false);
                ConnectionStatusIcon.sprite = StatusIcons[2];
                break;
        }
    }

    void ProcessLog(string message)
    {
        ConnectionStatusText.text = message.ToUpper();
    }

    void ConnectionFailed()
    {
        isConnecting = false;
        ConnectionStatus.SetActive(false);
    }

    #region Photon callbacks

    /// <summary>
    /// Connect To Master Server
    /// </summary>
    public override void OnConnectedToMaster()
    {
        Debug.Log("Region:" + PhotonNetwork.networkingPeer.CloudRegion);
        // Only searches when ConnectToServer asked for it. Other arrivals at the master server,
        // such as after leaving a room, do nothing.
        if (isConnecting)
        {
            PhotonNetwork.JoinRandomRoom();
            ProcessLog("Searching for game");
        }
    }

    /// <summary>
    /// Join Random Room Failed, So Create a new Room
    /// </summary>
    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        Debug.Log("<Color=Red>OnPhotonRandomJoinFailed</Color>: Next -> Create a new Room");
        RoomOptions options = new RoomOptions();
        options.IsOpen = true;
        options.MaxPlayers = MaxPlayersPerRoom;
        // A null room name lets the server assign one. The new room is open and capped at
        // MaxPlayersPerRoom.
        PhotonNetwork.CreateRoom(null, options, null);
    }

    /// <summary>
    /// Joined Room() was successfully   
    /// </summary>
    public override void OnJoinedRoom()
    {
        Debug.Log("<Color=Green>OnJoinedRoom</Color> with " + PhotonNetwork.room.PlayerCount + " Player(s)");

        ChangeProcessIcon(processStatus.Complete);
        ProcessLog("Game Found");

        // The client that fills the room closes it, so a full room stops being offered to random
        // joins.
        if (PhotonNetwork.room.PlayerCount == MaxPlayersPerRoom)
        {
            PhotonNetwork.room.IsOpen = false;
        }

        // Every client that joins starts its own countdown.
        StartCoroutine(WaitForPlayers());
    }

    /// <summary>
    /// Disconnect From Photon Cloud
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("<Color=Red>OnDisconnectedFromPhoton</Color>");
        // Stops the countdown so that a lost connection never reaches StartBattle.
        StopAllCoroutines();
        ChangeProcessIcon(processStatus.Failed);
        ProcessLog("connection to server failed");
    }
    #endregion
}
