// Stand-in for Photon PUN's PhotonView and its RPC and serialization types. Every networked object
// exists once, in this process, so an RPC runs the [PunRPC] methods of that name on the view's own
// object at once.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Method)]
public class PunRPC : System.Attribute
{
}

public enum PhotonTargets
{
    All
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID { get; internal set; }

    public PhotonPlayer owner { get; internal set; }

    public int ownerId { get { return owner != null ? owner.ID : 0; } }

    public bool isMine { get { return owner != null && owner == PhotonNetwork.player; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool found = false;
        foreach (var component in GetComponents<UnityEngine.MonoBehaviour>())
        {
            foreach (var method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name == methodName && method.IsDefined(typeof(PunRPC), true) && method.GetParameters().Length == parameters.Length)
                {
                    found = true;
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, parameters, null);
                }
            }
        }

        if (!found)
        {
            Debug.LogError("PhotonView " + viewID + " has no [PunRPC] method " + methodName);
        }
    }
}

/// <summary>Values written by the owner's OnPhotonSerializeView, read back in the same order by the others.</summary>
public class PhotonStream
{
    private readonly List<object> values;
    private int next;

    /// <summary>A writing stream appends to values; a reading stream takes them from the start.</summary>
    public PhotonStream(bool isWriting, List<object> values)
    {
        this.isWriting = isWriting;
        this.values = values;
    }

    public bool isWriting { get; private set; }

    public void SendNext(object value)
    {
        values.Add(value);
    }

    public object ReceiveNext()
    {
        return values[next++];
    }
}

public struct PhotonMessageInfo
{
}

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
