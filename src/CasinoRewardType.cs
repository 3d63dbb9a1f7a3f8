/*
 * Casino reward kinds, where the trailing NUM has value 3, the count of the kinds before it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public enum CasinoRewardType {
    ZENIE,
    DIAMOND,
    FIGHTER,
    NUM
}
