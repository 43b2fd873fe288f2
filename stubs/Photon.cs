// Stand-in for Photon PUN classic (the online game's network library), as one local client:
// connecting succeeds a fraction of a second later on the engine's clock (PUN's own object,
// "PhotonMono", finishes it, then the callbacks come), rooms live in this process, this client
// is master of the room it creates, and photonView.RPC runs the [PunRPC] method here for All (and MasterClient when
// master) and sends nothing for Others, since no other client exists. PUN's callbacks are sent
// by name to the scene's scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute { }

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
    public string Name = "";
}

public class RoomOptions
{
    public int maxPlayers;
    public bool isOpen = true;
    public bool isVisible = true;

    public int MaxPlayers { get { return maxPlayers; } set { maxPlayers = value; } }
    public bool IsOpen { get { return isOpen; } set { isOpen = value; } }
    public bool IsVisible { get { return isVisible; } set { isVisible = value; } }
}

public class RoomInfo
{
    public string name { get; internal set; }
    public virtual int playerCount { get; internal set; }
    public int maxPlayers { get; set; }
    public bool open { get; set; } = true;
    public bool visible { get; set; } = true;

    public override string ToString() { return "Room: '" + name + "' " + playerCount + "/" + maxPlayers; }
}

public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;

    public override int playerCount { get { return players.Count; } }
}

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public string NickName { get; set; } = "";
    public string name { get { return NickName; } set { NickName = value; } }
    public bool isLocal { get { return ReferenceEquals(this, PhotonNetwork.player); } }
    public bool isMasterClient { get { return PhotonNetwork.room != null && ReferenceEquals(PhotonNetwork.room.master, this); } }

    public override string ToString() { return "#" + ID + " '" + NickName + "'"; }
}

public static class PhotonNetwork
{
    static readonly List<Room> rooms = new List<Room>();
    static int roomCounter;

    // Time the server takes to answer a connection, on the engine's clock.
    public const float ConnectDelay = 0.2f;
    static float connectAt;

    public static bool connected { get; private set; }
    public static bool connecting { get; private set; }
    public static bool insideLobby { get; private set; }
    public static bool automaticallySyncScene { get; set; }
    public static bool offlineMode { get; set; }

    /// <summary>
    /// PUN gives the local player ID -1 until it is in a room, and then the number the room
    /// assigns; this stub always uses 1.
    /// </summary>
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer { ID = 1 };
    public static Room room { get; private set; }
    public static bool inRoom { get { return room != null; } }

    public static string playerName
    {
        get { return player.NickName; }
        set { player.NickName = value; }
    }

    public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); } }
    public static PhotonPlayer masterClient { get { return room == null ? null : room.master; } }
    public static bool isMasterClient { get { return room != null && ReferenceEquals(room.master, player); } }
    public static int countOfRooms { get { return rooms.Count; } }

    public static RoomInfo[] GetRoomList() { return rooms.ToArray(); }

    // Starts connecting (refused while connected or connecting, as PUN does); see Tick.
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected || connecting) return false;
        connecting = true;
        connectAt = Time.time + ConnectDelay;
        if (!UnityEngine.Object.FindObjectOfType<PhotonHandler>())
        {
            GameObject mono = new GameObject("PhotonMono");
            mono.AddComponent<PhotonHandler>();
            UnityEngine.Object.DontDestroyOnLoad(mono);
        }
        return true;
    }

    // Each frame: the connection asked for is made once its delay has passed.
    internal static void Tick()
    {
        if (!connecting || Time.time < connectAt - 1e-4f) return;
        connecting = false;
        connected = true;
        insideLobby = true;
        // PUN calls OnConnectedToMaster only when it does not join the lobby on its own, and
        // OnJoinedLobby only when it does; this stub sends both, one after the other, on every
        // connection.
        Callback("OnConnectedToMaster");
        Callback("OnJoinedLobby");
    }

    public static void Disconnect()
    {
        if (room != null) Leave();
        connected = false;
        connecting = false;
        insideLobby = false;
        Callback("OnDisconnectedFromPhoton");
    }

    public static bool CreateRoom(string roomName) { return CreateRoom(roomName, new RoomOptions(), TypedLobby.Default); }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!Ready()) return false;
        // With a null name, PUN's server picks a unique one; this stub numbers the rooms within
        // this process instead.
        if (roomName == null) roomName = "Room" + (++roomCounter);
        if (rooms.Any(r => r.name == roomName))
        {
            Callback("OnPhotonCreateRoomFailed", (object)new object[] { (short)32766, "A game with the specified id already exist." });
            return true;
        }
        RoomOptions o = roomOptions ?? new RoomOptions();
        var created = new Room { name = roomName, maxPlayers = o.maxPlayers, open = o.isOpen, visible = o.isVisible };
        rooms.Add(created);
        Enter(created);
        created.master = player;
        Callback("OnCreatedRoom");
        Callback("OnJoinedRoom");
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!Ready()) return false;
        Room found = rooms.FirstOrDefault(r => r.name == roomName);
        if (found == null || !HasSpace(found))
        {
            Callback("OnPhotonJoinRoomFailed", (object)new object[] { (short)32758, "Game does not exist or is full." });
            return true;
        }
        Enter(found);
        Callback("OnJoinedRoom");
        return true;
    }

    public static bool JoinRandomRoom()
    {
        if (!Ready()) return false;
        Room found = rooms.FirstOrDefault(r => r.visible && HasSpace(r));
        if (found == null)
        {
            Callback("OnPhotonRandomJoinFailed", (object)new object[] { (short)32760, "No match found" });
            return true;
        }
        Enter(found);
        Callback("OnJoinedRoom");
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (rooms.Any(r => r.name == roomName)) return JoinRoom(roomName);
        return CreateRoom(roomName, roomOptions, typedLobby);
    }

    public static bool LeaveRoom()
    {
        if (room == null) return false;
        Leave();
        // After leaving a room, PUN goes back to the master server, which takes time and brings
        // OnConnectedToMaster or OnJoinedLobby again; this stub puts the client back in the lobby
        // at once, with neither callback.
        insideLobby = connected;
        Callback("OnLeftRoom");
        return true;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        if (!isMasterClient || masterClientPlayer == null || !room.players.Contains(masterClientPlayer)) return false;
        room.master = masterClientPlayer;
        Callback("OnMasterClientSwitched", masterClientPlayer);
        return true;
    }

    // Forgets the rooms and the connection (Engine.Reset calls it).
    public static void Reset()
    {
        rooms.Clear();
        roomCounter = 0;
        room = null;
        connected = false;
        connecting = false;
        insideLobby = false;
        automaticallySyncScene = false;
        offlineMode = false;
        player = new PhotonPlayer { ID = 1 };
    }

    static bool Ready()
    {
        if (connected || offlineMode) return true;
        UnityEngine.Debug.LogError("PhotonNetwork: not connected.");
        return false;
    }

    static bool HasSpace(Room r) { return r.open && (r.maxPlayers <= 0 || r.players.Count < r.maxPlayers); }

    static void Enter(Room r)
    {
        if (room != null) Leave();
        r.players.Add(player);
        room = r;
        insideLobby = false;
    }

    static void Leave()
    {
        room.players.Remove(player);
        if (ReferenceEquals(room.master, player)) room.master = room.players.FirstOrDefault();
        if (room.players.Count == 0) rooms.Remove(room);
        room = null;
    }

    // PUN's callbacks: every script of an active object having a method of that name gets it.
    static void Callback(string method) { Callback(method, new object[0]); }

    static void Callback(string method, object argument) { Callback(method, new[] { argument }); }

    static void Callback(string method, object[] args)
    {
        foreach (Component c in Engine.SceneComponents())
        {
            if (!(c is UnityEngine.MonoBehaviour) || c.destroyed || !c.gameObject.activeInHierarchy) continue;
            MethodInfo m = Engine.FindMethod(c.GetType(), method, args.Length);
            if (m != null) Engine.Call(c, m, args);
        }
    }
}

// PUN's own object: it runs the network each frame (here: finishes a connection).
internal class PhotonHandler : UnityEngine.MonoBehaviour
{
    void Update() { PhotonNetwork.Tick(); }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    // Every RPC asked for, in order, whatever its targets.
    public static readonly List<(string method, PhotonTargets target, object[] args)> sent = new List<(string method, PhotonTargets target, object[] args)>();

    public int viewID;
    public bool isMine { get { return true; } }
    public PhotonPlayer owner { get { return PhotonNetwork.player; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        object[] args = parameters ?? new object[0];
        sent.Add((methodName, target, args));
        bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
                    || target == PhotonTargets.AllBufferedViaServer
                    || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        if (!here) return;

        bool found = false;
        foreach (Component c in gameObject.components.ToArray())
        {
            if (!(c is UnityEngine.MonoBehaviour) || c.destroyed) continue;
            MethodInfo m = Engine.FindMethod(c.GetType(), methodName, args.Length);
            if (m == null) continue;
            if (m.GetCustomAttribute<PunRPC>() == null)
            {
                UnityEngine.Debug.LogError("PhotonView: " + c.GetType().Name + "." + methodName + " is not marked [PunRPC].");
                continue;
            }
            found = true;
            Engine.Call(c, m, args);
        }
        if (!found) UnityEngine.Debug.LogError("PhotonView with ID " + viewID + ": no method '" + methodName + "' taking " + args.Length + " argument(s) for RPC.");
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        // The PhotonView on the same object (one is added if missing).
        public PhotonView photonView
        {
            get
            {
                PhotonView view = gameObject.GetComponent<PhotonView>();
                // PUN gives null when the object has no PhotonView; this stub adds one, and its
                // viewID stays 0.
                if (view == null) view = gameObject.AddComponent<PhotonView>();
                return view;
            }
        }
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
    }
}
