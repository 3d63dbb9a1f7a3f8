using UnityEngine;

	/// <summary>
	/// The lookup is keyed by id and locale together, and there is no overload without a locale.
	/// </summary>
	public interface ILocalizedStringProvider {
		/// <summary>
		/// Get string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="id">Identifier.</param>
		/// <param name="locale">Locale.</param>
		string GetString(string id, BNLocale locale);

	}
