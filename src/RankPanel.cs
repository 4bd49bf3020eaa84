/*
 * Shows the live ranking in this object's children. Awake registers the static instance. Start
 * then finds the player on the "Waimai" object and fills the rows once from GoManager's player
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RankPanel : MonoBehaviour {

	public static RankPanel _instance;
	Player_Control player;
	private void Awake()
	{
		_instance = this;
	}
	void Start () {

		player = GameObject.Find("Waimai").GetComponent<Player_Control>();
		if (GoManager._instance.playerList.Count > 0)
		{
			_instance.UpdateRankPanel(GoManager._instance.playerList, 1);
		}
	}

	/// <summary>
	/// Child i is paired with list[i], so the list needs an entry per child. The child named "this"
	/// shows thisRank, the found player's takeCount and AllManager.playerName instead. The player
	/// is set in Start, so calls made before Start would find it unset.
	/// </summary>
	public void UpdateRankPanel(List<Transform> list, int thisRank)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name.Equals("this"))
			{
				transform.GetChild(i).Find("ranking").GetComponent<Text>().text = thisRank.ToString();
				transform.GetChild(i).Find("rankCount").GetComponent<Text>().text = player.takeCount.ToString();
				transform.GetChild(i).Find("name").GetComponent<Text>().text = AllManager.playerName;
			}
			else if (list[i].GetComponent<Player_Control>() != null)
			{
				transform.GetChild(i).Find("rankCount").GetComponent<Text>().text = list[i].GetComponent<Player_Control>().takeCount.ToString();
				transform.GetChild(i).Find("name").GetComponent<Text>().text = AllManager.playerName;
			}
			else
			{
				transform.GetChild(i).Find("rankCount").GetComponent<Text>().text = list[i].GetComponent<EnemyAI_Control>().takeCount.ToString();
				transform.GetChild(i).Find("name").GetComponent<Text>().text = list[i].GetComponent<EnemyAI_Control>().enemyName;
			}
		}
	}
}
