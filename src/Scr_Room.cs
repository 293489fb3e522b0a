using UnityEngine;

/// <summary>
/// Starts room_game: connects under the saved name, joins a random room or creates one when none is
/// open, then instantiates the local raft and, on the master client, the bots.
/// </summary>
public class Scr_Room : Photon.MonoBehaviour {
	public int bots;

	void Start () {
		PhotonNetwork.playerName = PlayerPrefs.GetString ("name");
		PhotonNetwork.ConnectUsingSettings (Scr_GameData.In.verPhoton);
	}

	void OnJoinedLobby () {
		PhotonNetwork.JoinRandomRoom ();
	}

	void OnPhotonRandomJoinFailed () {
		PhotonNetwork.CreateRoom (null);
	}

	/// <summary>
	/// Instantiation data is [name, flag] as Player_Control.Start reads it: flag 0 for the player, 1 for a bot.
	/// </summary>
	void OnJoinedRoom () {
		PhotonNetwork.Instantiate ("raft", RandomPoint (), Quaternion.identity, 0, new object[] { PhotonNetwork.playerName, 0 });
		if (PhotonNetwork.isMasterClient) {
			for (int i = 0; i < bots; i++) {
				PhotonNetwork.Instantiate ("raft", RandomPoint (), Quaternion.identity, 0, new object[] { "bot" + (i + 1), 1 });
			}
		}
	}

	Vector3 RandomPoint () {
		return new Vector3 (Random.Range (-60, 60), Random.Range (-60, 60), 0);
	}
}
