namespace BrireLio.GameDevKit.GameController
{
    using UnityEngine;

    /// <summary>
    /// A playable character of the gameplay scene and the controls shown while it is played.
    /// </summary>
    [System.Serializable]
    public class PlayerAttributes
    {
        public GameObject PlayerObject;
        public CanvasGroup PlayerControls;
    }
}
