/*
 * Serializable challenge record whose integer difficulty field is cast directly to a GameDifficult
 * enum value.
 */
using System;

[Serializable]
public class ChallengeInfo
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
		return (GameDifficult)difficult;
	}
}
