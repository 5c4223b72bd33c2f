namespace BrireLio.GameDevKit.GameController
{
    using UnityEngine;

    /// <summary>
    /// Why a level was lost, shown on the reason panel.
    /// </summary>
    [System.Serializable]
    public class GameOverReason
    {
        public Sprite Icon;
        public string Reason;
    }
}
