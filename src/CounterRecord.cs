/*
 * Serializable wrapper around a single integer field named Key.
 */
using System;

	[System.Serializable]
	public class CounterRecord {
		public int Key;
	}
