	/// <summary>
	/// Plain holder for one fighter index as an int, zero by default.
	/// </summary>
	public class FighterChoice {
		public int FighterIndex;
	}
