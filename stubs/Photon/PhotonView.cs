// Stand-in for Photon PUN (views and RPCs): PhotonView.RPC calls the [PunRPC] methods of its own object at once, as the local player; remote sides are simulated.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonMessageInfo
{
    public PhotonPlayer sender;

    public PhotonMessageInfo(PhotonPlayer sender)
    {
        this.sender = sender;
    }
}

public class PhotonView : MonoBehaviour
{
    // Runs where the local player is a target; RPCs need a room.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogWarning("RPC " + methodName + " needs a room.");
            return;
        }
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
        if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
        // This stub makes only this local call. PUN also sends the RPC to the other players in the
        // room, and for the ViaServer targets runs it locally only once the server echoes it back.
        Call(PhotonNetwork.player, methodName, parameters);
    }

    // A trailing PhotonMessageInfo parameter gets the sender.
    internal void Call(PhotonPlayer sender, string methodName, object[] parameters)
    {
        parameters = parameters ?? new object[0];
        bool found = false;
        foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true)) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    object[] args = parameters;
                    if (ps.Length == parameters.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo))
                    {
                        args = new object[ps.Length];
                        parameters.CopyTo(args, 0);
                        args[ps.Length - 1] = new PhotonMessageInfo(sender);
                    }
                    if (ps.Length != args.Length) continue;
                    m.Invoke(mb, args);
                    found = true;
                }
            }
        }
        if (!found) Debug.LogError("No [PunRPC] method " + methodName + " on " + gameObject.name);
    }
}

public class PhotonStream
{
    public readonly bool isWriting;
    // What was written, or what is to be read.
    public readonly List<object> data;
    int next;

    public PhotonStream(bool isWriting, List<object> data = null)
    {
        this.isWriting = isWriting;
        this.data = data ?? new List<object>();
    }

    public bool isReading
    {
        get { return !isWriting; }
    }

    public void Serialize<T>(ref T value)
    {
        if (isWriting) data.Add(value);
        else value = (T)data[next++];
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}
