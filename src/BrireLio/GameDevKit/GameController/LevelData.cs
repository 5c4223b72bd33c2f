namespace BrireLio.GameDevKit.GameController
{
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// One career level: its object, where the players and items start, its objectives, rewards
    /// and timer. Arrays start empty and nested entries exist, as Unity's serializer leaves them.
    /// </summary>
    [System.Serializable]
    public class LevelData
    {
        /// <summary>
        /// A player index into GDK_GameController.Players and the point it starts at.
        /// </summary>
        [System.Serializable]
        public class PlayerSpawn
        {
            public int PlayerIndex;
            public Transform SpawnPoint;
        }

        [System.Serializable]
        public class Objective
        {
            public GameObject ObjectiveMarker;
            public string Instruction = string.Empty;
            public UnityEvent OnObjectiveComplete = new UnityEvent();
        }

        [System.Serializable]
        public class ItemSpawn
        {
            public GameObject Item;
            public Transform SpawnPoint;
        }

        /// <summary>
        /// RewardAmount is given when the share of time left, in percent, lies within MinMaxTime
        /// (x to y).
        /// </summary>
        [System.Serializable]
        public class RewardCondition
        {
            public Vector2 MinMaxTime;
            public int RewardAmount;
        }

        [System.Serializable]
        public class LevelReward
        {
            public CurrencyTypes RewardType;
            public RewardCondition[] RewardConditions = new RewardCondition[0];
        }

        public GameObject LevelObject;

        public PlayerSpawn PrimaryPlayer = new PlayerSpawn();
        public bool EnableSecondaryPlayers;
        public PlayerSpawn[] SecondaryPlayers = new PlayerSpawn[0];

        public Objective[] Objectives = new Objective[0];
        public ItemSpawn[] Items = new ItemSpawn[0];

        public bool EnableRewards;
        public LevelReward[] LevelRewards = new LevelReward[0];

        public int Minutes;
        public int Seconds;
        public bool EnableTimer;

        public string LevelBrief = string.Empty;
    }
}
