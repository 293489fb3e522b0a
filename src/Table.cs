using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Leaderboard that every three seconds lists room players and bots by score, filling at most top
/// rows.
/// </summary>
public class Table : MonoBehaviour
{
	public GameObject[] info_player_obj;
	public int top;
	public struct Table_score
	{
		public string info_player;
		public int score;
	}

	void Start()
	{
		StartCoroutine ("Load_Score");
	}
	//here we load the scores from the current room, if we are in one and push them
	// into the list of their prefab item objects
	IEnumerator Load_Score()
	{

		while(true)
		{
			if (PhotonNetwork.inRoom) {
				List<Table_score> ss = new List<Table_score>();
				// Room players' scores come from Photon's player score; bots are added separately
				// below.
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					int scoreLP = player.GetScore ();
					// Each entry is a leading space followed by the name.
					string concatenatedString = string.Format (" {0}", player.NickName);
					
					ss.Add (new Table_score (){info_player = concatenatedString,score = scoreLP});
				}

				GameObject[] go=GameObject.FindGameObjectsWithTag("Player");
				for(int i=0;i<go.Length;i++)
				{
					// Only ai-flagged objects are added here, since human players are already
					// listed from the room.
					if(go[i].GetComponent<Player_Control>().ai==true)
					{
						int scoreLP = go [i].GetComponent<Player_Control> ().player_score;
						string concatenatedString = string.Format (" {0}", go [i].GetComponent<Player_Control> ().player_name);
						
						ss.Add (new Table_score (){info_player = concatenatedString,score = scoreLP});
					}		
				}

				// orderby is stable, so equal scores keep list order, room players before bots.
				var peopleInRoomsorted = from s in ss
					orderby s.score descending 
					select s;
				
				int j=0;
				for (j = 0; j < peopleInRoomsorted.Count (); j++) {
					// Rows stop at top even when more entries exist; top must not exceed the array
					// length.
					if (j == top)
						break;		
					info_player_obj [j].GetComponent<Text> ().text = string.Format ("{0} - {1}",peopleInRoomsorted.ElementAt(j).info_player,peopleInRoomsorted.ElementAt(j).score);
		
				}
		
				// Leftover rows are cleared so players who left do not linger on the board.
				for (; j< info_player_obj.Length; j++) {
					info_player_obj [j].GetComponent<Text> ().text = string.Empty;
				}
			} else {
				// Outside a room the first row shows the connection state instead, and the other rows
				// are empty.
				info_player_obj[0].GetComponent<Text> ().text = PhotonNetwork.connectionStateDetailed.ToString();
				for (int k = 1; k < info_player_obj.Length; k++) {
					info_player_obj [k].GetComponent<Text> ().text = string.Empty;
				}
			}
			yield return new WaitForSeconds(3);

		}
	}
}
