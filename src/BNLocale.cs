	/// <summary>
	/// Locale values fixed at 0 to 2, passed as the locale argument of
	/// ILocalizedStringProvider.GetString.
	/// </summary>
	public enum BNLocale {
		EN = 0,
		VI = 1,
		CN = 2
	}
