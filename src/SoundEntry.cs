/*
 * Serializable sound definition pairing a sound index with an audio clip, volume, pitch and a loop
 * flag.
 */
using System;
using UnityEngine;
using DG.Tweening;

    [System.Serializable]
    public class SoundEntry {
		public SoundIndex soundIndex;
        public AudioClip clip;
        public float volume;
        public float pitch;
        public bool isLoop;
    }
