/// <summary>
/// Holds a daily task's progress count and its claimed flag through plain properties.
/// </summary>
public class DailyTaskData
{
	private int _number;

	private bool _isClaimed;

	public int number
	{
		get { return _number; }
		set { _number = value; }
	}

	public bool isClaimed
	{
		get { return _isClaimed; }
		set { _isClaimed = value; }
	}
}
