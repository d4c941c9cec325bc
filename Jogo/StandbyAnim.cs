/*
 * Sets Standby to loop, or with isVictory loops VictoryStandby and queues it after the playing
 * clip.
 */
using UnityEngine;

[System.Serializable]
public class StandbyAnim : MonoBehaviour
{
	public bool isVictory;
	public void Start()
	{
		if(!isVictory)
			animation["Standby"].wrapMode = WrapMode.Loop;
		else
		{
			animation["VictoryStandby"].wrapMode = WrapMode.Loop;
			animation.CrossFadeQueued("VictoryStandby");
		}
	}
}
