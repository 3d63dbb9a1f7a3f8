/*
 * Three boolean skill state flags, each false when a new instance is made.
 */
using UnityEngine;

	public class SkillFlags {
		public bool isEndSkill;
		public bool isHitSuperSkill;
		public bool isLosehitFight;
	}
