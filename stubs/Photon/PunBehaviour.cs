// Stand-in for Photon PUN's behaviour base classes: Photon.MonoBehaviour and Photon.PunBehaviour,
// whose virtual callbacks the stand-in PhotonNetwork calls on every active PunBehaviour.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }

        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }

        public virtual void OnJoinedRoom() { }

        public virtual void OnDisconnectedFromPhoton() { }

        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }

        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
    }
}
