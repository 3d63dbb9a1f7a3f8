/*
 * Serializable holder for one integer setting, usable as a nested field.
 */
using UnityEngine;

[System.Serializable]
public class AISetting
{
    public int k;
}
