/*
 * Daily task kinds numbered from 1, so the default enum value 0 matches no named kind.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public enum DailyTaskType {
    VERSUS = 1,
    ARCADE = 2,
    SURVIVAL = 3,
    VIDEO_ADS = 4,
    COMPLETE_ALL = 5
}
