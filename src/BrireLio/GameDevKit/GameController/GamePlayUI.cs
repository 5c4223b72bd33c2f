namespace BrireLio.GameDevKit.GameController
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The gameplay scene's panels and texts that GDK_GameController shows and fills.
    /// </summary>
    [System.Serializable]
    public class GamePlayUI
    {
        public GameObject PauseScreen;
        public GameObject SettingsScreen;
        public GameObject LevelBrief;
        public GameObject LevelFailed;
        public GameObject LevelComplete;
        public GameObject GameComplete;
        public GameObject RewardsPanel;
        public GameObject GameTimer;
        public GameObject ReasonPanel;

        public Text TimerText;
        public Text ObjectiveText;
        public Text BriefingText;
        public Text ReasonText;
        public Image ReasonIcon;

        /// <summary>
        /// One text a level reward, in the order of the level's LevelRewards.
        /// </summary>
        public Text[] RewardsText = new Text[0];
    }
}
