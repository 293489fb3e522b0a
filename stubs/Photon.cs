// Stand-in for the Photon PUN client, written from the scripts' calls: one local client and no server.
// Connecting, joining and creating a room happen at once, and PUN's callbacks (OnJoinedLobby,
// OnPhotonRandomJoinFailed, OnJoinedRoom) go to the scene's scripts as messages. There are no other clients,
// so a random join finds no room and a created room holds the local player alone, as master client.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

namespace ExitGames.Client.Photon {
	/// <summary>Only so the scripts' using compiles.</summary>
	public class Hashtable { }
}

public enum PhotonTargets { All }
public enum ClientState { PeerCreated, JoinedLobby, Joined, Disconnected }
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }
public class PhotonMessageInfo { }

public class PhotonPlayer {
	public string NickName;
	internal int score;
	public bool IsLocal { get { return this == PhotonNetwork.player; } }
}

public static class ScoreExtensions {
	public static void SetScore(this PhotonPlayer player, int newScore) { player.score = newScore; }
	public static int GetScore(this PhotonPlayer player) { return player.score; }
}

public class PhotonView : UnityEngine.MonoBehaviour {
	public int viewID;
	public PhotonPlayer owner;
	public object[] instantiationData;
	/// <summary>The owner is the local player; a scene object's view is the master client's.</summary>
	public bool isMine { get { return owner != null ? owner.IsLocal : PhotonNetwork.isMasterClient; } }
	/// <summary>Calls the [PunRPC] methods of that name on this object; the only client is this one.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		foreach (UnityEngine.MonoBehaviour b in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToArray()) {
			foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.Name == methodName && m.IsDefined(typeof(PunRPC))) m.Invoke(b, parameters);
			}
		}
	}
	public static PhotonView Find(int viewID) {
		return UnityEngine.Object.FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == viewID);
	}
}

public static class PhotonNetwork {
	static int lastViewID = 1000;
	public static readonly PhotonPlayer player = new PhotonPlayer();
	public static string playerName { get { return player.NickName; } set { player.NickName = value; } }
	public static ClientState connectionStateDetailed = ClientState.PeerCreated;
	public static bool inRoom { get { return connectionStateDetailed == ClientState.Joined; } }
	public static bool isMasterClient { get { return inRoom; } }
	public static PhotonPlayer[] playerList { get { return inRoom ? new[] { player } : new PhotonPlayer[0]; } }

	public static bool ConnectUsingSettings(string gameVersion) {
		connectionStateDetailed = ClientState.JoinedLobby;
		Engine.Broadcast("OnJoinedLobby");
		return true;
	}
	public static bool JoinRandomRoom() {
		Engine.Broadcast("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" });
		return true;
	}
	public static bool CreateRoom(string roomName) {
		connectionStateDetailed = ClientState.Joined;
		Engine.Broadcast("OnJoinedRoom");
		return true;
	}
	public static void Disconnect() { connectionStateDetailed = ClientState.Disconnected; }
	/// <summary>Only the local player can be closed here, which disconnects it.</summary>
	public static bool CloseConnection(PhotonPlayer kickPlayer) {
		if (kickPlayer.IsLocal) Disconnect();
		return true;
	}
	public static int GetPing() { return 0; }

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data) {
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName), position, rotation);
		PhotonView view = go.GetComponent<PhotonView>();
		view.viewID = ++lastViewID;
		view.owner = player;
		view.instantiationData = data;
		Engine.Send(go, "OnPhotonInstantiate", new PhotonMessageInfo());
		return go;
	}
	public static void Destroy(GameObject targetGo) { UnityEngine.Object.Destroy(targetGo); }
}
