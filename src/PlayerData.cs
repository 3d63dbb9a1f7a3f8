/*
 * Plain holder for zeni and diamond counts and a fighter stored as a string.
 */
using UnityEngine;

	public class PlayerData {
		public int zeni;
		public int diamond;
		public string fighter;
	}
