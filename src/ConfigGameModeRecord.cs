/*
 * Serializable game-mode config row that exposes its integer difficult as a GameDifficult.
 */
using System;
using UnityEngine;


[Serializable]
public class ConfigGameModeRecord
{

	public int id;
	public string name;
	public int reward;
	public int limit_time;
	public string trainer_img;
	public string rule;
	public int difficult;

	public GameDifficult GetGameDifficult()
	{
		// A plain cast, so an integer outside the enum's defined values is returned as is.
		return (GameDifficult)difficult;
	}

}
